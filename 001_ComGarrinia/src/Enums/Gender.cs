using System;
using Android.Runtime;

namespace Com.Garrinia.Enums {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.garrinia.enums']/class[@name='Gender']"
	[global::Android.Runtime.Register ("com/garrinia/enums/Gender", DoNotGenerateAcw=true)]
	public sealed class Gender : global::Java.Lang.Enum {

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// java_class_handle is passed by ref, so the class found on the first call is kept
				// and reused by later calls.
				return JNIEnv.FindClass ("com/garrinia/enums/Gender", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Gender); }
		}

		/// <summary>
		/// Wraps an existing Java Gender reference; transfer says whether the wrapper takes
		/// ownership of it.
		/// </summary>
		internal Gender (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
