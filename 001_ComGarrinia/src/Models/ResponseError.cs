using System;
using Android.Runtime;

namespace Com.Garrinia.Models {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.garrinia.models']/class[@name='ResponseError']"
	[global::Android.Runtime.Register ("com/garrinia/models/ResponseError", DoNotGenerateAcw=true)]
	public  class ResponseError : global::Java.Lang.Object {

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// java_class_handle is passed by ref, so the class is looked up once and then
				// reused.
				return JNIEnv.FindClass ("com/garrinia/models/ResponseError", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ResponseError); }
		}

		/// <summary>
		/// Protected so subclasses can wrap a Java reference; transfer tells whether the wrapper
		/// takes ownership of it.
		/// </summary>
		protected ResponseError (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
