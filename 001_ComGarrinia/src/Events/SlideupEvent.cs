/*
 * Wraps a Java event object that carries a slideup model and a string. The constructor builds the
 * Java instance from both, and the two properties call the Java getters on Handle. Each property
 * caches its method ID on first use and wraps the returned reference.
 */
using System;
using System.Text;
using Android.Runtime;
using Com.Garrinia.Models;

namespace Com.Garrinia.Events
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.garrinia.events']/class[@name='SlideupEvent']"
    [global::Android.Runtime.Register ("com/garrinia/events/SlideupEvent", DoNotGenerateAcw=true)]
    public sealed class SlideupEvent : global::Java.Lang.Object {

        /// <summary>
        /// Set by FindClass on the first read of class_ref and reused after that.
        /// </summary>
        internal static IntPtr java_class_handle;
        internal static IntPtr class_ref {
            get {
                return JNIEnv.FindClass ("com/garrinia/events/SlideupEvent", ref java_class_handle);
            }
        }

        /// <summary>
        /// Tells the Java.Lang.Object base which Java class and managed type this wrapper
        /// represents.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return typeof (SlideupEvent); }
        }

        /// <summary>
        /// Wraps an existing Java SlideupEvent without running its Java constructor.
        /// </summary>
        internal SlideupEvent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        static IntPtr id_getSlideup;
        static IntPtr id_getUserId;

        static IntPtr id_ctor_Lcom_garrinia_models_Slideup_Ljava_lang_String_;
        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.garrinia.events']/class[@name='SlideupEvent']/constructor[@name='SlideupEvent' and count(parameter)=2 and parameter[1][@type='com.garrinia.models.Slideup'] and parameter[2][@type='java.lang.String']]"
        [Register (".ctor", "(Lcom/garrinia/models/Slideup;Ljava/lang/String;)V", "")]
        public SlideupEvent (global::Com.Garrinia.Models.Slideup p0, string p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // If a Java object is already bound, the constructor stops here so that none is
            // created twice.
            if (Handle != IntPtr.Zero)
                return;

            // Only the string needs a new local reference; JValue passes the Slideup through its
            // existing handle.
            IntPtr native_p1 = JNIEnv.NewString (p1);
            // Chooses CreateInstance when the runtime type is not exactly SlideupEvent, and
            // otherwise uses NewObject with the cached <init> ID. Argument order follows the
            // signature Slideup, String.
            if (GetType () != typeof (SlideupEvent))
                SetHandle (
                    JNIEnv.CreateInstance (GetType (), "(Lcom/garrinia/models/Slideup;Ljava/lang/String;)V", 
						new JValue (p0), 
                        new JValue (native_p1)), JniHandleOwnership.TransferLocalRef);
            else {
                if (id_ctor_Lcom_garrinia_models_Slideup_Ljava_lang_String_ == IntPtr.Zero)
                    id_ctor_Lcom_garrinia_models_Slideup_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/garrinia/models/Slideup;Ljava/lang/String;)V");
                SetHandle (
                    JNIEnv.NewObject (class_ref, id_ctor_Lcom_garrinia_models_Slideup_Ljava_lang_String_,
 						new JValue (p0), 
                        new JValue (native_p1)), JniHandleOwnership.TransferLocalRef);
            }
			// The string reference can be freed only now, after the Java constructor has read it.
			JNIEnv.DeleteLocalRef (native_p1);
        }

        public global::Com.Garrinia.Models.Slideup Slideup {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia.events']/class[@name='SlideupEvent']/method[@name='getSlideup' and count(parameter)=0]"
            [Register ("getSlideup", "()Lcom/garrinia/models/Slideup;", "GetGetSlideupHandler")]
            get {
                if (id_getSlideup == IntPtr.Zero)
                    id_getSlideup = JNIEnv.GetMethodID (class_ref, "getSlideup", "()Lcom/garrinia/models/Slideup;");
                // The returned reference is handed to GetObject, which finds or creates the
                // managed Slideup wrapper and takes ownership of it.
                return global::Java.Lang.Object.GetObject<global::Com.Garrinia.Models.Slideup> (JNIEnv.CallObjectMethod (Handle, id_getSlideup), JniHandleOwnership.TransferLocalRef);
            }
        }

        public string UserId {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia.events']/class[@name='SlideupEvent']/method[@name='getUserId' and count(parameter)=0]"
            [Register ("getUserId", "()Ljava/lang/String;", "GetGetUserIdHandler")]
            get {
                if (id_getUserId == IntPtr.Zero)
                    id_getUserId = JNIEnv.GetMethodID (class_ref, "getUserId", "()Ljava/lang/String;");
                // The Java string is copied into a managed string, and its local reference is
                // released.
                return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getUserId), JniHandleOwnership.TransferLocalRef);
            }
        }
    }
}
