/*
 * Managed wrappers let C# code create and call Java objects of the com.garrinia.models package
 * through JNI. GcmMessage builds its Java object in its constructor and forwards ForJsonPut to the
 * Java forJsonPut method, which returns a JSONObject. Java can reach a managed subclass's override
 * through the registered callback handler. IPutIntoJsonInvoker wraps a Java object that implements
 * IPutIntoJson: it checks the handle, then resolves forJsonPut against that object's own runtime
 * class. Class handles and method IDs are looked up on first use and kept in fields.
 */
using System;
using Android.Runtime;

namespace Com.Garrinia.Models {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.garrinia.models']/class[@name='GcmMessage']"
	[global::Android.Runtime.Register ("com/garrinia/models/GcmMessage", DoNotGenerateAcw=true)]
	public class GcmMessage : global::Java.Lang.Object, global::Com.Garrinia.Models.IPutIntoJson {

		/// <summary>
		/// Filled by JNIEnv.FindClass through its ref argument and stays zero until class_ref is
		/// first read.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Each read returns the cached class handle and looks the class up only while
		/// java_class_handle is still zero.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/garrinia/models/GcmMessage", ref java_class_handle);
			}
		}

		/// <summary>
		/// ForJsonPut compares ThresholdType with GetType to tell an exact GcmMessage from a
		/// managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (GcmMessage); }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer decides whether this wrapper takes ownership
		/// of it.
		/// </summary>
		protected GcmMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Integer_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia.models']/class[@name='GcmMessage']/constructor[@name='GcmMessage' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.Integer']]"
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/Integer;)V", "")]
		public GcmMessage (string p0, string p1, string p2, global::Java.Lang.Integer p3)
		: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If the base constructor left a handle in place, the Java object already exists and
			// no second one is created.
			if (Handle != IntPtr.Zero)
				return;

			// The strings become JNI local references that are needed only until the Java
			// constructor returns; p3 is already a Java Integer and is passed as it is.
			var p0_ = JNIEnv.NewString (p0);
			var p1_ = JNIEnv.NewString (p1);
			var p2_ = JNIEnv.NewString (p2);
			// For a managed subclass, CreateInstance builds the subclass's own Java type instead
			// of plain GcmMessage.
			if (GetType () != typeof (GcmMessage)) {
				SetHandle (
						JNIEnv.CreateInstance (GetType (), "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/Integer;)V", 
						new JValue (p0_),
						new JValue (p1_),
						new JValue (p2_),
						new JValue (p3)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.DeleteLocalRef (p0_);
				JNIEnv.DeleteLocalRef (p1_);
				JNIEnv.DeleteLocalRef (p2_);
				return;
			}

			// The constructor method ID is looked up once and reused by every later construction.
			if (id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Integer_ == IntPtr.Zero)
				id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Integer_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/Integer;)V");
			// TransferLocalRef hands the new object's local reference to this wrapper, which takes
			// ownership of it.
			SetHandle (
					JNIEnv.NewObject (class_ref, id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Integer_, 
					new JValue (p0_),
					new JValue (p1_),
					new JValue (p2_),
					new JValue (p3)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (p0_);
			JNIEnv.DeleteLocalRef (p1_);
			JNIEnv.DeleteLocalRef (p2_);
		}

		/// <summary>
		/// The delegate is cached, so every request from the Java side gets the same instance.
		/// </summary>
		static Delegate cb_forJsonPut;
#pragma warning disable 0169
		/// <summary>
		/// This handler is named in the Register attribute on ForJsonPut and supplies the callback
		/// that lets Java's forJsonPut run a managed override.
		/// </summary>
		static Delegate GetForJsonPutHandler ()
		{
			if (cb_forJsonPut == null)
				cb_forJsonPut = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ForJsonPut);
			return cb_forJsonPut;
		}

		/// <summary>
		/// Entry point from Java: finds the managed object for native__this without taking
		/// ownership of that reference, calls ForJsonPut (which may be overridden) and returns the
		/// result as a new local reference.
		/// </summary>
		static IntPtr n_ForJsonPut (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garrinia.Models.GcmMessage __this = global::Java.Lang.Object.GetObject<global::Com.Garrinia.Models.GcmMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ForJsonPut ());
		}
#pragma warning restore 0169

		static IntPtr id_forJsonPut;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia.models']/class[@name='GcmMessage']/method[@name='forJsonPut' and count(parameter)=0]"
		[Register ("forJsonPut", "()Lorg/json/JSONObject;", "GetForJsonPutHandler")]
		public virtual global::Org.Json.JSONObject ForJsonPut ()
		{
			if (id_forJsonPut == IntPtr.Zero)
				id_forJsonPut = JNIEnv.GetMethodID (class_ref, "forJsonPut", "()Lorg/json/JSONObject;");

			// An exact GcmMessage uses a normal virtual call. A subclass uses a nonvirtual call so
			// Java runs GcmMessage's own body instead of dispatching back into the managed
			// override through n_ForJsonPut.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (JNIEnv.CallObjectMethod  (Handle, id_forJsonPut), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_forJsonPut), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// IPutIntoJson declares a Java.Lang.Object result, so the JSONObject is cast to that type.
		/// </summary>
		global::Java.Lang.Object global::Com.Garrinia.Models.IPutIntoJson.ForJsonPut ()
		{
			return global::Java.Interop.JavaObjectExtensions.JavaCast<global::Java.Lang.Object> (ForJsonPut ());
		}

	}

	[global::Android.Runtime.Register ("com/garrinia/models/IPutIntoJson", DoNotGenerateAcw=true)]
	internal class IPutIntoJsonInvoker : global::Java.Lang.Object, global::Com.Garrinia.Models.IPutIntoJson {

		/// <summary>
		/// The interface's class handle is resolved once, when this type is first used, and serves
		/// only the instance check in Validate.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/garrinia/models/IPutIntoJson");
		IntPtr class_ref;

		public static global::Com.Garrinia.Models.IPutIntoJson GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Garrinia.Models.IPutIntoJson> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor stores the handle, so a non-implementing object is
		/// rejected before any wrapper owns it; the message names the object's actual Java class.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.", 
						JNIEnv.GetClassNameFromInstance (handle), "com.garrinia.models.IPutIntoJson"));
			return handle;
		}

		/// <summary>
		/// Frees this instance's global class reference and then zeroes it, so a repeated Dispose
		/// does not free it twice.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Keeps a global reference to the object's runtime class, because a local reference would
		/// not outlive the current JNI call; the temporary local reference is released at once.
		/// </summary>
		public IPutIntoJsonInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IPutIntoJsonInvoker); }
		}

		static Delegate cb_forJsonPut;
#pragma warning disable 0169
		static Delegate GetForJsonPutHandler ()
		{
			if (cb_forJsonPut == null)
				cb_forJsonPut = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ForJsonPut);
			return cb_forJsonPut;
		}

		static IntPtr n_ForJsonPut (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garrinia.Models.IPutIntoJson __this = global::Java.Lang.Object.GetObject<global::Com.Garrinia.Models.IPutIntoJson> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ForJsonPut ());
		}
#pragma warning restore 0169

		/// <summary>
		/// This ID is per instance, unlike GcmMessage's static ID, because class_ref can differ
		/// from one wrapped object to the next.
		/// </summary>
		IntPtr id_forJsonPut;
		/// <summary>
		/// Looks up forJsonPut with the interface's Object return type on the wrapped object's
		/// class and calls it virtually.
		/// </summary>
		public global::Java.Lang.Object ForJsonPut ()
		{
			if (id_forJsonPut == IntPtr.Zero)
				id_forJsonPut = JNIEnv.GetMethodID (class_ref, "forJsonPut", "()Ljava/lang/Object;");
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallObjectMethod  (Handle, id_forJsonPut), JniHandleOwnership.TransferLocalRef);
		}

	}

}
