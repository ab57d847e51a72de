/*
 * Wraps a Java feed-update event object so C# code can create one and read its values. The public
 * constructor builds the Java instance from a card list, a string, a flag, an int and a long.
 * Every getter or method afterwards calls the matching Java accessor on Handle and caches the JNI
 * method ID in a static field the first time it is used. Values come back either as primitives
 * straight from JNI or as managed wrappers that take over the returned local reference.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.Runtime;
using Java.Lang;
using Com.Garrinia.Models.Cards;

namespace Com.Garrinia.Events
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.garrinia.events']/class[@name='FeedUpdatedEvent']"
    [global::Android.Runtime.Register ("com/garrinia/events/FeedUpdatedEvent", DoNotGenerateAcw=true)]
    public sealed class FeedUpdatedEvent : global::Java.Lang.Object {

        /// <summary>
        /// Filled by FindClass on the first read of class_ref and reused afterwards.
        /// </summary>
        internal static IntPtr java_class_handle;
        internal static IntPtr class_ref {
            get {
                return JNIEnv.FindClass ("com/garrinia/events/FeedUpdatedEvent", ref java_class_handle);
            }
        }

        /// <summary>
        /// Identifies the Java class and managed type this wrapper binds to, for use by the
        /// Java.Lang.Object base.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return typeof (FeedUpdatedEvent); }
        }

        /// <summary>
        /// Wraps an already existing Java FeedUpdatedEvent without calling the Java constructor.
        /// </summary>
        internal FeedUpdatedEvent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// Lazily resolved method IDs for the property getters; zero means not yet looked up.
        /// </summary>
        static IntPtr id_getCardCount;
        static IntPtr id_getFeedCards;
        static IntPtr id_isFromOfflineStorage;
        static IntPtr id_getUnreadCardCount;
        static IntPtr id_getUserId;

        static IntPtr id_ctor_Ljava_util_List_Ljava_lang_String_ZIJ;
        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.garrinia.events']/class[@name='FeedUpdatedEvent']/constructor[@name='FeedUpdatedEvent' and count(parameter)=5 and parameter[1][@type='java.util.List&lt;Com.Garrinia.Models.Cards.Card&gt;'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='boolean'] and parameter[4][@type='int'] and parameter[5][@type='long']]"
        [Register (".ctor", "(Ljava/util/List;Ljava/lang/String;ZIJ)V", "")]
        public FeedUpdatedEvent (global::System.Collections.Generic.IList<global::Com.Garrinia.Models.Cards.Card> p0, string p1, bool p2, int p3, long p4) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A nonzero Handle means a Java object is already bound to this wrapper, so the
            // constructor returns and no second Java object is created.
            if (Handle != IntPtr.Zero)
                return;

            IntPtr native_p0 = global::Android.Runtime.JavaList<global::Com.Garrinia.Models.Cards.Card>.ToLocalJniHandle (p0);
            // The string goes to Java as a new local reference that stays alive until the
            // constructor call has run.
            IntPtr native_p1 = JNIEnv.NewString (p1);
            // Picks CreateInstance when the runtime type is not exactly FeedUpdatedEvent, and
            // otherwise calls the Java constructor directly through a cached <init> ID. Both paths
            // pass arguments in the signature order List, String, boolean, int, long.
            if (GetType () != typeof (FeedUpdatedEvent))
                SetHandle (
                    JNIEnv.CreateInstance (GetType (), "(Ljava/util/List;Ljava/lang/String;ZIJ)V", 
						new JValue ((IJavaObject) global::Java.Interop.JavaObjectExtensions.ToInteroperableCollection<global::Com.Garrinia.Models.Cards.Card> (p0)),
                        new JValue (native_p1), new JValue (p2), new JValue (p3), new JValue (p4)), JniHandleOwnership.TransferLocalRef);
            else {
                if (id_ctor_Ljava_util_List_Ljava_lang_String_ZIJ == IntPtr.Zero)
                    id_ctor_Ljava_util_List_Ljava_lang_String_ZIJ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/util/List;Ljava/lang/String;ZIJ)V");
                // TransferLocalRef makes this wrapper own the new object's reference.
                SetHandle (
                    JNIEnv.NewObject (class_ref, id_ctor_Ljava_util_List_Ljava_lang_String_ZIJ,
 						new JValue ((IJavaObject) global::Java.Interop.JavaObjectExtensions.ToInteroperableCollection<global::Com.Garrinia.Models.Cards.Card> (p0)),
                        new JValue (native_p1), new JValue (p2), new JValue (p3), new JValue (p4)), JniHandleOwnership.TransferLocalRef);
            }
			// Local references are freed only after the Java object exists, because the
			// constructor call needed them.
			JNIEnv.DeleteLocalRef (native_p0);
            JNIEnv.DeleteLocalRef (native_p1);
        }

        public int CardCount {
            [Register ("getCardCount", "()I", "GetGetCardCountHandler")]
            get {
                if (id_getCardCount == IntPtr.Zero)
                    id_getCardCount = JNIEnv.GetMethodID (class_ref, "getCardCount", "()I");
                // The int comes straight from the Java getter, so there is no reference to
                // release.
                return JNIEnv.CallIntMethod (Handle, id_getCardCount);
            }
        }

        public global::System.Collections.Generic.IList<global::Com.Garrinia.Models.Cards.Card> FeedCards {
            [Register ("getFeedCards", "()Ljava/util/List;", "GetGetFeedCardsHandler")]
            get {
                if (id_getFeedCards == IntPtr.Zero)
                    id_getFeedCards = JNIEnv.GetMethodID (class_ref, "getFeedCards", "()Ljava/util/List;");
                // The returned java.util.List is wrapped as a JavaList of Card, which also takes
                // over the local reference.
                return global::Android.Runtime.JavaList<global::Com.Garrinia.Models.Cards.Card>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_getFeedCards), JniHandleOwnership.TransferLocalRef);
            }
        }

        public bool IsFromOfflineStorage {
            [Register ("isFromOfflineStorage", "()Z", "GetIsFromOfflineStorageHandler")]
            get {
                if (id_isFromOfflineStorage == IntPtr.Zero)
                    id_isFromOfflineStorage = JNIEnv.GetMethodID (class_ref, "isFromOfflineStorage", "()Z");
                // CallBooleanMethod maps the Java boolean directly onto a C# bool.
                return JNIEnv.CallBooleanMethod (Handle, id_isFromOfflineStorage);
            }
        }

        public int UnreadCardCount {
            [Register ("getUnreadCardCount", "()I", "GetGetUnreadCardCountHandler")]
            get {
                if (id_getUnreadCardCount == IntPtr.Zero)
                    id_getUnreadCardCount = JNIEnv.GetMethodID (class_ref, "getUnreadCardCount", "()I");
                return JNIEnv.CallIntMethod (Handle, id_getUnreadCardCount);
            }
        }

        public string UserId {
            [Register ("getUserId", "()Ljava/lang/String;", "GetGetUserIdHandler")]
            get {
                if (id_getUserId == IntPtr.Zero)
                    id_getUserId = JNIEnv.GetMethodID (class_ref, "getUserId", "()Ljava/lang/String;");
                // Java returns a string reference, which GetString copies into a managed string
                // and then releases.
                return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getUserId), JniHandleOwnership.TransferLocalRef);
            }
        }

        static IntPtr id_lastUpdatedInSecondsFromEpoch;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia.events']/class[@name='FeedUpdatedEvent']/method[@name='lastUpdatedInSecondsFromEpoch' and count(parameter)=0]"
        [global::Android.Runtime.Register ("lastUpdatedInSecondsFromEpoch", "()J", "")]
        public long LastUpdatedInSecondsFromEpoch ()
        {
            if (id_lastUpdatedInSecondsFromEpoch == IntPtr.Zero)
                id_lastUpdatedInSecondsFromEpoch = JNIEnv.GetMethodID (class_ref, "lastUpdatedInSecondsFromEpoch", "()J");
            // The 64-bit Java long maps directly onto a C# long.
            return JNIEnv.CallLongMethod  (Handle, id_lastUpdatedInSecondsFromEpoch);
        }

        static IntPtr id_toString;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia.events']/class[@name='FeedUpdatedEvent']/method[@name='toString' and count(parameter)=0]"
        [Register ("toString", "()Ljava/lang/String;", "")]
        public override string ToString ()
        {
            // Overrides the managed ToString so the text comes from the Java object's own
            // toString.
            if (id_toString == IntPtr.Zero)
                id_toString = JNIEnv.GetMethodID (class_ref, "toString", "()Ljava/lang/String;");
            return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_toString), JniHandleOwnership.TransferLocalRef);
        }
    }
}
