// Stand-in for Org.Json.JSONObject of Mono.Android.
using System;
using Android.Runtime;

namespace Org.Json
{
	[Register ("org/json/JSONObject", DoNotGenerateAcw = true)]
	public partial class JSONObject : Java.Lang.Object
	{
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("org/json/JSONObject", ref java_class_handle); }
		}

		protected JSONObject (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		static IntPtr id_optString_Ljava_lang_String_;
		// The value under name as a string, "" when there is none.
		public string OptString (string name)
		{
			if (id_optString_Ljava_lang_String_ == IntPtr.Zero)
				id_optString_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "optString", "(Ljava/lang/String;)Ljava/lang/String;");
			IntPtr native_name = JNIEnv.NewString (name);
			string __ret = JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_optString_Ljava_lang_String_, new JValue (native_name)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_name);
			return __ret;
		}
	}
}
