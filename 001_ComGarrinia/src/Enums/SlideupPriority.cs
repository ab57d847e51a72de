/*
 * Binds the Java enum SlideupPriority to .NET through JNI with the same scheme as Month. Static
 * properties for the IMMEDIATE and QUEUE constants read or write Java static fields, and ValueOf
 * and Values call the enum's static methods. Every ID is looked up on first use and cached in a
 * static IntPtr. All members resolve the Java class through class_ref, whose handle is cached in
 * java_class_handle. Unlike Month, the type declares no instance member of its own.
 */
using System;
using Android.Runtime;

namespace Com.Garrinia.Enums {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.garrinia.enums']/class[@name='SlideupPriority']"
	[global::Android.Runtime.Register ("com/garrinia/enums/SlideupPriority", DoNotGenerateAcw=true)]
	public sealed class SlideupPriority : global::Java.Lang.Enum {


		/// <summary>
		/// Zero until the first get or set of Immediate looks the field up; the getter and setter
		/// share it.
		/// </summary>
		static IntPtr IMMEDIATE_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.garrinia.enums']/class[@name='SlideupPriority']/field[@name='IMMEDIATE']"
		[Register ("IMMEDIATE")]
		public static global::Com.Garrinia.Enums.SlideupPriority Immediate {
			get {
				if (IMMEDIATE_jfieldId == IntPtr.Zero)
					IMMEDIATE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "IMMEDIATE", "Lcom/garrinia/enums/SlideupPriority;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, IMMEDIATE_jfieldId);
				// The local reference from the field read is owned by the returned wrapper, so it
				// is not deleted here.
				return global::Java.Lang.Object.GetObject<global::Com.Garrinia.Enums.SlideupPriority> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (IMMEDIATE_jfieldId == IntPtr.Zero)
					IMMEDIATE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "IMMEDIATE", "Lcom/garrinia/enums/SlideupPriority;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, IMMEDIATE_jfieldId, __value);
				// The handle made by ToLocalJniHandle is released right after the write, as it
				// belongs to this setter.
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		static IntPtr QUEUE_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.garrinia.enums']/class[@name='SlideupPriority']/field[@name='QUEUE']"
		[Register ("QUEUE")]
		public static global::Com.Garrinia.Enums.SlideupPriority Queue {
			get {
				if (QUEUE_jfieldId == IntPtr.Zero)
					QUEUE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "QUEUE", "Lcom/garrinia/enums/SlideupPriority;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, QUEUE_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Garrinia.Enums.SlideupPriority> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (QUEUE_jfieldId == IntPtr.Zero)
					QUEUE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "QUEUE", "Lcom/garrinia/enums/SlideupPriority;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, QUEUE_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Class handle cached by FindClass on first use; every lookup and static call in this type
		/// goes through class_ref.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/garrinia/enums/SlideupPriority", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (SlideupPriority); }
		}

		/// <summary>
		/// Wraps a SlideupPriority reference coming from Java; transfer tells the base class who
		/// owns that handle.
		/// </summary>
		internal SlideupPriority (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_valueOf_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia.enums']/class[@name='SlideupPriority']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/garrinia/enums/SlideupPriority;", "")]
		public static unsafe global::Com.Garrinia.Enums.SlideupPriority ValueOf (string p0)
		{
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/garrinia/enums/SlideupPriority;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// An exact, case-sensitive name such as "QUEUE" returns the same Java constant the
			// Queue property reads; other names make Java throw IllegalArgumentException.
			global::Com.Garrinia.Enums.SlideupPriority __retval = global::Java.Lang.Object.GetObject<global::Com.Garrinia.Enums.SlideupPriority> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __retval;
		}

		static IntPtr id_values;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia.enums']/class[@name='SlideupPriority']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/garrinia/enums/SlideupPriority;", "")]
		public static unsafe global::Com.Garrinia.Enums.SlideupPriority[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/garrinia/enums/SlideupPriority;");
			// Converts the Java array from values() into a managed array in Java declaration
			// order, which need not match the order of the properties here.
			return (global::Com.Garrinia.Enums.SlideupPriority[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garrinia.Enums.SlideupPriority));
		}

	}
}
