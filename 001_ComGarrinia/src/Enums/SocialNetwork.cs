/*
 * Exposes a Java enum with three constants to C# through JNI. Each static property reads or writes
 * the matching static field on the Java class, and the methods call the enum's forJsonPut, valueOf
 * and values on the Java side. Every member first checks its cached JNI field or method ID. If
 * that ID is still zero, the member resolves it against class_ref, so later calls skip the lookup.
 * Returned Java references are wrapped as managed peers that take over the local reference. The
 * explicit IPutIntoJson implementation reuses the public ForJsonPut and hands its string back as a
 * Java object.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Lang;

namespace Com.Garrinia.Enums
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.garrinia.enums']/class[@name='SocialNetwork']"
    [global::Android.Runtime.Register ("com/garrinia/enums/SocialNetwork", DoNotGenerateAcw=true)]
    public sealed class SocialNetwork : global::Java.Lang.Enum
        , global::Com.Garrinia.Models.IPutIntoJson {

        /// <summary>
        /// Facebook, Google and Twitter follow one pattern: the getter wraps the Java object held
        /// in the named static field, and the setter writes a new object into that field.
        /// </summary>
        [global::Android.Runtime.Register ("FACEBOOK")]
        public static global::Com.Garrinia.Enums.SocialNetwork Facebook {
            get {
                // The field ID is resolved lazily using the enum's own JNI type signature; a zero
                // ID means it has not been looked up yet.
                if (FACEBOOK_jfieldId == IntPtr.Zero)
                    FACEBOOK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FACEBOOK", "Lcom/garrinia/enums/SocialNetwork;");
                IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, FACEBOOK_jfieldId);
                // TransferLocalRef lets the managed wrapper take ownership of the local reference
                // returned by the field read, so it is not deleted here.
                return global::Java.Lang.Object.GetObject<global::Com.Garrinia.Enums.SocialNetwork> (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (FACEBOOK_jfieldId == IntPtr.Zero)
                    FACEBOOK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FACEBOOK", "Lcom/garrinia/enums/SocialNetwork;");
                // The value becomes a local reference only for the duration of the write and is
                // deleted right after, so repeated sets do not accumulate local references.
                IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
                JNIEnv.SetStaticField (class_ref, FACEBOOK_jfieldId, local_value);
                JNIEnv.DeleteLocalRef (local_value);
            }
        }

        [global::Android.Runtime.Register ("GOOGLE")]
        public static global::Com.Garrinia.Enums.SocialNetwork Google {
            get {
                if (GOOGLE_jfieldId == IntPtr.Zero)
                    GOOGLE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "GOOGLE", "Lcom/garrinia/enums/SocialNetwork;");
                IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, GOOGLE_jfieldId);
                return global::Java.Lang.Object.GetObject<global::Com.Garrinia.Enums.SocialNetwork> (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (GOOGLE_jfieldId == IntPtr.Zero)
                    GOOGLE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "GOOGLE", "Lcom/garrinia/enums/SocialNetwork;");
                IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
                JNIEnv.SetStaticField (class_ref, GOOGLE_jfieldId, local_value);
                JNIEnv.DeleteLocalRef (local_value);
            }
        }

        [global::Android.Runtime.Register ("TWITTER")]
        public static global::Com.Garrinia.Enums.SocialNetwork Twitter {
            get {
                if (TWITTER_jfieldId == IntPtr.Zero)
                    TWITTER_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TWITTER", "Lcom/garrinia/enums/SocialNetwork;");
                IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TWITTER_jfieldId);
                return global::Java.Lang.Object.GetObject<global::Com.Garrinia.Enums.SocialNetwork> (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (TWITTER_jfieldId == IntPtr.Zero)
                    TWITTER_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TWITTER", "Lcom/garrinia/enums/SocialNetwork;");
                IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
                JNIEnv.SetStaticField (class_ref, TWITTER_jfieldId, local_value);
                JNIEnv.DeleteLocalRef (local_value);
            }
        }

        /// <summary>
        /// Cached JNI field IDs, one per constant, each zero until the first get or set of its
        /// property.
        /// </summary>
        static IntPtr FACEBOOK_jfieldId;
        static IntPtr GOOGLE_jfieldId;
        static IntPtr TWITTER_jfieldId;

        /// <summary>
        /// Holds the Java class reference that FindClass fills in the first time class_ref is read;
        /// later reads return it without a new lookup.
        /// </summary>
        internal static IntPtr java_class_handle;
        internal static IntPtr class_ref {
            get {
                return JNIEnv.FindClass ("com/garrinia/enums/SocialNetwork", ref java_class_handle);
            }
        }

        /// <summary>
        /// Tells the Java.Lang.Object base which Java class and managed type this wrapper stands
        /// for.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return typeof (SocialNetwork); }
        }

        /// <summary>
        /// Used when an existing Java enum instance is wrapped, for example by GetObject in the
        /// getters above; transfer says whether this wrapper takes over the given reference.
        /// </summary>
        internal SocialNetwork (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        static IntPtr id_forJsonPut;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia.enums']/class[@name='SocialNetwork']/method[@name='forJsonPut' and count(parameter)=0]"
        [global::Android.Runtime.Register ("forJsonPut", "()Ljava/lang/String;", "")]
        public string ForJsonPut ()
        {
            // The instance method ID is cached statically because it is the same for every
            // constant of the class.
            if (id_forJsonPut == IntPtr.Zero)
                id_forJsonPut = JNIEnv.GetMethodID (class_ref, "forJsonPut", "()Ljava/lang/String;");
            // Calls forJsonPut on the Java object behind Handle and copies the returned
            // java.lang.String into a managed string, releasing the local reference.
            return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_forJsonPut), JniHandleOwnership.TransferLocalRef);
        }

        static IntPtr id_valueOf_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia.enums']/class[@name='SocialNetwork']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/garrinia/enums/SocialNetwork;", "")]
        public static global::Com.Garrinia.Enums.SocialNetwork ValueOf (string p0)
        {
            // The name is passed to the Java static valueOf, so the Java enum decides what happens
            // for a name that matches no constant.
            if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
                id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/garrinia/enums/SocialNetwork;");
            // The managed string is copied into a new Java string whose local reference is deleted
            // once the Java call has read it.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            global::Com.Garrinia.Enums.SocialNetwork __ret = global::Java.Lang.Object.GetObject<global::Com.Garrinia.Enums.SocialNetwork> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
            JNIEnv.DeleteLocalRef (native_p0);
            return __ret;
        }

        static IntPtr id_values;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia.enums']/class[@name='SocialNetwork']/method[@name='values' and count(parameter)=0]"
        [global::Android.Runtime.Register ("values", "()[Lcom/garrinia/enums/SocialNetwork;", "")]
        public static global::Com.Garrinia.Enums.SocialNetwork[] Values ()
        {
            if (id_values == IntPtr.Zero)
                id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/garrinia/enums/SocialNetwork;");
            // Converts the returned Java array into a managed SocialNetwork array, wrapping each
            // element.
            return (global::Com.Garrinia.Enums.SocialNetwork[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garrinia.Enums.SocialNetwork));
        }

        /// <summary>
        /// Satisfies IPutIntoJson by calling the public ForJsonPut and casting its string to
        /// Java.Lang.Object, which goes through the library's string-to-Java conversion.
        /// </summary>
        Java.Lang.Object global::Com.Garrinia.Models.IPutIntoJson.ForJsonPut()
        {
			return (Java.Lang.Object) this.ForJsonPut().ToString();
        }
    }
}
