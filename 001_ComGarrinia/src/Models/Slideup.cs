using System;
using Android.Runtime;

namespace Com.Garrinia.Models {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.garrinia.models']/class[@name='Slideup']"
	[global::Android.Runtime.Register ("com/garrinia/models/Slideup", DoNotGenerateAcw=true)]
	public  class Slideup : global::Java.Lang.Object {

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// java_class_handle is passed by ref, so the class is looked up once and then
				// reused.
				return JNIEnv.FindClass ("com/garrinia/models/Slideup", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Slideup); }
		}

		/// <summary>
		/// Protected so subclasses can wrap a Java reference; transfer tells whether the wrapper
		/// takes ownership.
		/// </summary>
		protected Slideup (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
