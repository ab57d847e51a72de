/*
 * Binds the Java enum SlideupType to .NET through JNI. Only the FEED constant has a property here,
 * though ValueOf and Values reach whatever constants the Java class declares. Field and method IDs
 * are looked up on first use and cached in static fields, and the Java class handle is cached
 * through class_ref.
 */
using System;
using Android.Runtime;

namespace Com.Garrinia.Enums {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.garrinia.enums']/class[@name='SlideupType']"
	[global::Android.Runtime.Register ("com/garrinia/enums/SlideupType", DoNotGenerateAcw=true)]
	public sealed class SlideupType : global::Java.Lang.Enum {


		/// <summary>
		/// Field ID resolved on the first access of Feed and reused by both accessors; the
		/// descriptor must name SlideupType exactly.
		/// </summary>
		static IntPtr FEED_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.garrinia.enums']/class[@name='SlideupType']/field[@name='FEED']"
		[Register ("FEED")]
		public static global::Com.Garrinia.Enums.SlideupType Feed {
			get {
				if (FEED_jfieldId == IntPtr.Zero)
					FEED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FEED", "Lcom/garrinia/enums/SlideupType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, FEED_jfieldId);
				// Ownership of the local reference moves to the wrapper, so no DeleteLocalRef
				// follows the read.
				return global::Java.Lang.Object.GetObject<global::Com.Garrinia.Enums.SlideupType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (FEED_jfieldId == IntPtr.Zero)
					FEED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FEED", "Lcom/garrinia/enums/SlideupType;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, FEED_jfieldId, __value);
				// Frees the local handle that ToLocalJniHandle created for the write.
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/garrinia/enums/SlideupType", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (SlideupType); }
		}

		/// <summary>
		/// Wraps a Java SlideupType reference handed to .NET; transfer states who owns the handle.
		/// </summary>
		internal SlideupType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_valueOf_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia.enums']/class[@name='SlideupType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/garrinia/enums/SlideupType;", "")]
		public static unsafe global::Com.Garrinia.Enums.SlideupType ValueOf (string p0)
		{
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/garrinia/enums/SlideupType;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			global::Com.Garrinia.Enums.SlideupType __retval = global::Java.Lang.Object.GetObject<global::Com.Garrinia.Enums.SlideupType> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// Deleted after the call so a ValueOf call does not leave its Java string reference
			// behind.
			JNIEnv.DeleteLocalRef (native_p0);
			return __retval;
		}

		static IntPtr id_values;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia.enums']/class[@name='SlideupType']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/garrinia/enums/SlideupType;", "")]
		public static unsafe global::Com.Garrinia.Enums.SlideupType[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/garrinia/enums/SlideupType;");
			// Values can hold constants with no property in this class, since the array comes
			// straight from Java.
			return (global::Com.Garrinia.Enums.SlideupType[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garrinia.Enums.SlideupType));
		}

	}
}
