using System;
using Android.Runtime;

namespace Com.Garrinia
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.garrinia']/class[@name='GarriniaUser']"
	[global::Android.Runtime.Register ("com/garrinia/GarriniaUser", DoNotGenerateAcw=true)]
	public sealed class GarriniaUser : global::Java.Lang.Object {

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// java_class_handle is passed by ref, so the class is looked up once and reused by
				// every method ID lookup below.
				return JNIEnv.FindClass ("com/garrinia/GarriniaUser", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (GarriniaUser); }
		}

		/// <summary>
		/// Only wraps a reference handed over from Java; transfer says whether this wrapper owns
		/// it.
		/// </summary>
		internal GarriniaUser (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Zero until the first call looks it up; the same ID then serves every instance.
		/// </summary>
		static IntPtr id_setCustomUserAttribute_Ljava_lang_String_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia']/class[@name='GarriniaUser']/method[@name='setCustomUserAttribute' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("setCustomUserAttribute", "(Ljava/lang/String;Ljava/lang/String;)Z", "")]
		public unsafe bool SetCustomUserAttribute (string p0, string p1)
		{
			// The name and signature must match the Java method exactly, or the lookup fails.
			if (id_setCustomUserAttribute_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_setCustomUserAttribute_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setCustomUserAttribute", "(Ljava/lang/String;Ljava/lang/String;)Z");
			// Each Java string is a local reference that must be released after the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			bool __ret = JNIEnv.CallBooleanMethod (Handle, id_setCustomUserAttribute_Ljava_lang_String_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1));
			// Released at once so repeated calls do not pile up local references.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			return __ret;
		}

		static IntPtr id_setEmail_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia']/class[@name='GarriniaUser']/method[@name='setEmail' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setEmail", "(Ljava/lang/String;)Z", "")]
		public unsafe bool SetEmail (string p0)
		{
			if (id_setEmail_Ljava_lang_String_ == IntPtr.Zero)
				id_setEmail_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setEmail", "(Ljava/lang/String;)Z");
			// A local reference, released below after the call returns.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			bool __ret = JNIEnv.CallBooleanMethod (Handle, id_setEmail_Ljava_lang_String_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

	}
}
