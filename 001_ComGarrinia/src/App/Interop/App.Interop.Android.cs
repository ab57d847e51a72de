/*
 * Wraps several Java types for managed code through JNI: a class whose instance method returns an
 * InputStream as a .NET Stream, three Java enum types exposed as static properties plus valueOf
 * and values, and an invoker for a Java interface. The invoker works both ways: managed calls go
 * out to the Java object, and the n_ callbacks let Java calls reach a managed implementation.
 * Field and method IDs start at zero and are looked up on first use, then kept in fields so later
 * calls skip the lookup. Argument references created for a call are deleted right after it, while
 * results are wrapped with TransferLocalRef so the returned managed object owns the returned
 * reference. The two abstract enum wrappers are paired with concrete Invoker subclasses registered
 * for the same Java class.
 */
using System;
using Android.Runtime;
using System.Collections.Generic;

namespace App.Interop {
	
	// Metadata.xml XPath class reference: path="/api/package[@name='bo.app']/class[@name='c']"
	[global::Android.Runtime.Register ("bo/app/c", DoNotGenerateAcw=true)]
	public sealed partial class StreamOpener : global::Java.Lang.Object {
		/// <summary>
		/// Cached class handle for bo/app/c, zero until class_ref is first read; FindClass fills it
		/// through the ref argument.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// Later reads return the stored handle instead of searching again, so every field
				// and method lookup in this class goes through this property.
				return JNIEnv.FindClass ("bo/app/c", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report the Java class and managed type this wrapper
		/// stands for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (StreamOpener); }
		}

		/// <summary>
		/// Only wraps an existing Java reference; transfer decides whether this wrapper takes over
		/// the handle it is given or leaves it to the caller.
		/// </summary>
		internal StreamOpener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Method ID for Java method a(String, Object) returning InputStream, filled by the first
		/// OpenStream call and reused afterwards.
		/// </summary>
		static IntPtr id_openStream;

		// Metadata.xml XPath method reference: path="/api/package[@name='bo.app']/class[@name='c']/method[@name='a' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object']]"
		[Register ("a", "(Ljava/lang/String;Ljava/lang/Object;)Ljava/io/InputStream;", "")]
		public unsafe global::System.IO.Stream OpenStream (string p0, global::Java.Lang.Object p1)
		{
			// The JNI signature string is what selects this method, so a wrong signature fails
			// when this line runs, not at compile time.
			if (id_openStream == IntPtr.Zero)
				id_openStream = JNIEnv.GetMethodID (class_ref, "a", "(Ljava/lang/String;Ljava/lang/Object;)Ljava/io/InputStream;");
			// The managed string becomes a new Java string local reference, which must stay valid
			// until the call returns.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The returned InputStream reference is handed to InputStreamInvoker with
			// TransferLocalRef, so the resulting Stream owns it; p1 is passed by its existing
			// handle without creating a new reference.
			global::System.IO.Stream __ret = global::Android.Runtime.InputStreamInvoker.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_openStream, new JValue (native_p0), new JValue (p1)), JniHandleOwnership.TransferLocalRef);
			// Deleted only after the call, because the Java method reads the string during it;
			// without this, each call would leave a reference in the thread's local table until
			// the surrounding JNI frame ends.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

	}

	// Metadata.xml XPath class reference: path="/api/package[@name='bo.app']/class[@name='e']"
	[global::Android.Runtime.Register ("bo/app/e", DoNotGenerateAcw=true)]
	public sealed partial class BinaryState : global::Java.Lang.Enum {
		/// <summary>
		/// Static field ID for Java field a, shared by the Enabled getter and setter; each fills it
		/// if zero, so either may run first.
		/// </summary>
		static IntPtr enabled_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='bo.app']/class[@name='e']/field[@name='a' and @type='bo.app.e']"
		[Register ("a")]
		public static global::App.Interop.BinaryState Enabled {
			get {
				// The property bodies use class_ref, which is declared further down; C# allows
				// this, and it resolves bo/app/e on first use.
				if (enabled_jfieldId == IntPtr.Zero)
					enabled_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "a", "Lbo/app/e;");
				// Reads the static field as a local reference that GetObject then owns through
				// TransferLocalRef.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, enabled_jfieldId);
				return global::Java.Lang.Object.GetObject<global::App.Interop.BinaryState> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (enabled_jfieldId == IntPtr.Zero)
					enabled_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "a", "Lbo/app/e;");
				// The value becomes a temporary local reference; the Java field keeps its own
				// reference once set, so the temporary is deleted right away.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, enabled_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Static field ID for Java field b, following the same lazy lookup as Enabled.
		/// </summary>
		static IntPtr disabled_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='bo.app']/class[@name='e']/field[@name='b' and @type='bo.app.e']"
		[Register ("b")]
		public static global::App.Interop.BinaryState Disabled {
			get {
				if (disabled_jfieldId == IntPtr.Zero)
					disabled_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "b", "Lbo/app/e;");
				// Same read path as Enabled, only against field b.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, disabled_jfieldId);
				return global::Java.Lang.Object.GetObject<global::App.Interop.BinaryState> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (disabled_jfieldId == IntPtr.Zero)
					disabled_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "b", "Lbo/app/e;");
				// Same write path as Enabled: temporary reference, store, delete.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, disabled_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Cached handle for bo/app/e, filled on the first read of class_ref by any property or
		/// method of this class.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("bo/app/e", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (BinaryState); }
		}

		/// <summary>
		/// Internal: managed code obtains instances only through the static properties, ValueOf or
		/// Values.
		/// </summary>
		internal BinaryState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached static method ID for valueOf(String).
		/// </summary>
		static IntPtr id_valueOf_Ljava_lang_String_;

		// Metadata.xml XPath method reference: path="/api/package[@name='bo.app']/class[@name='e']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lbo/app/e;", "")]
		public static unsafe global::App.Interop.BinaryState ValueOf (string p0)
		{
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lbo/app/e;");
			// valueOf is called on the class itself, so no instance handle is involved; only the
			// name string needs a reference.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// For a Java enum, a name matching no constant makes valueOf throw
			// IllegalArgumentException, which reaches the caller from this call.
			global::App.Interop.BinaryState __ret = global::Java.Lang.Object.GetObject<global::App.Interop.BinaryState> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Cached static method ID for values().
		/// </summary>
		static IntPtr id_values;

		// Metadata.xml XPath method reference: path="/api/package[@name='bo.app']/class[@name='e']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lbo/app/e;", "")]
		public static unsafe global::App.Interop.BinaryState[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lbo/app/e;");
			// values() returns a fresh Java array; GetArray takes over its local reference and
			// builds a managed BinaryState[] with one element per Java constant.
			return (global::App.Interop.BinaryState[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::App.Interop.BinaryState));
		}

	}

	// Metadata.xml XPath class reference: path="/api/package[@name='bo.app']/class[@name='h']"
	[global::Android.Runtime.Register ("bo/app/h", DoNotGenerateAcw=true)]
	public abstract partial class Priority : global::Java.Lang.Enum {
		/// <summary>
		/// Static field ID for field a of bo/app/h; the four Priority properties each cache their
		/// own field ID the same way.
		/// </summary>
		static IntPtr low_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='bo.app']/class[@name='h']/field[@name='a' and @type='bo.app.h']"
		[Register ("a")]
		public static global::App.Interop.Priority Low {
			get {
				if (low_jfieldId == IntPtr.Zero)
					low_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "a", "Lbo/app/h;");
				// Reads field a and wraps it; Priority is abstract, so the managed object that
				// comes back can be a PriorityInvoker.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, low_jfieldId);
				return global::Java.Lang.Object.GetObject<global::App.Interop.Priority> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (low_jfieldId == IntPtr.Zero)
					low_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "a", "Lbo/app/h;");
				// Value becomes a short-lived local reference, released once the static field has
				// stored it.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, low_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Field ID for b, looked up on first access to Medium.
		/// </summary>
		static IntPtr medium_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='bo.app']/class[@name='h']/field[@name='b' and @type='bo.app.h']"
		[Register ("b")]
		public static global::App.Interop.Priority Medium {
			get {
				if (medium_jfieldId == IntPtr.Zero)
					medium_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "b", "Lbo/app/h;");
				// Same read pattern as Low against field b.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, medium_jfieldId);
				return global::Java.Lang.Object.GetObject<global::App.Interop.Priority> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (medium_jfieldId == IntPtr.Zero)
					medium_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "b", "Lbo/app/h;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, medium_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Field ID for c, used by High.
		/// </summary>
		static IntPtr high_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='bo.app']/class[@name='h']/field[@name='c' and @type='bo.app.h']"
		[Register ("c")]
		public static global::App.Interop.Priority High {
			get {
				if (high_jfieldId == IntPtr.Zero)
					high_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "c", "Lbo/app/h;");
				// Same read pattern as Low against field c.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, high_jfieldId);
				return global::Java.Lang.Object.GetObject<global::App.Interop.Priority> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (high_jfieldId == IntPtr.Zero)
					high_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "c", "Lbo/app/h;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, high_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Field ID for d, used by Critical.
		/// </summary>
		static IntPtr critical_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='bo.app']/class[@name='h']/field[@name='d' and @type='bo.app.h']"
		[Register ("d")]
		public static global::App.Interop.Priority Critical {
			get {
				if (critical_jfieldId == IntPtr.Zero)
					critical_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "d", "Lbo/app/h;");
				// Same read pattern as Low against field d.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, critical_jfieldId);
				return global::Java.Lang.Object.GetObject<global::App.Interop.Priority> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (critical_jfieldId == IntPtr.Zero)
					critical_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "d", "Lbo/app/h;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, critical_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Cached handle for bo/app/h; the invoker subclass below is registered for the same Java
		/// class.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("bo/app/h", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Priority); }
		}

		/// <summary>
		/// Protected because Priority is abstract: it cannot be created directly, and handles are
		/// wrapped through PriorityInvoker.
		/// </summary>
		protected Priority (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_valueOf_Ljava_lang_String_;

		// Metadata.xml XPath method reference: path="/api/package[@name='bo.app']/class[@name='h']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lbo/app/h;", "")]
		public static unsafe global::App.Interop.Priority ValueOf (string p0)
		{
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lbo/app/h;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Same valueOf flow as BinaryState, returning a Priority wrapper that owns the result
			// reference.
			global::App.Interop.Priority __ret = global::Java.Lang.Object.GetObject<global::App.Interop.Priority> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		static IntPtr id_values;

		// Metadata.xml XPath method reference: path="/api/package[@name='bo.app']/class[@name='h']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lbo/app/h;", "")]
		public static unsafe global::App.Interop.Priority[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lbo/app/h;");
			// Converts the Java array from values() into a managed Priority[], taking over the
			// array's local reference.
			return (global::App.Interop.Priority[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::App.Interop.Priority));
		}

	}

	[global::Android.Runtime.Register ("bo/app/h", DoNotGenerateAcw=true)]
	internal partial class PriorityInvoker : Priority {

		/// <summary>
		/// Concrete subclass for bo/app/h, so a Priority handle can be wrapped even though Priority
		/// itself cannot be instantiated.
		/// </summary>
		public PriorityInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {
		}

		/// <summary>
		/// Reports the invoker type rather than Priority as the managed type of this wrapper.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (PriorityInvoker); }
		}
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='bo.app']/interface[@name='t']"
	[Register ("bo/app/t", DoNotGenerateAcw=true)]
	internal partial class IDataProviderInvoker : Java.Lang.Object, global::App.Interop.IDataProvider {
		/// <summary>
		/// Global class reference for interface bo/app/t, found once when the type is initialized
		/// and used only by Validate for instance checks.
		/// </summary>
		static readonly IntPtr java_class_ref = JNIEnv.FindClass ("bo/app/t");

		/// <summary>
		/// Per-instance global reference to the wrapped object's own runtime class, not the
		/// interface; the method IDs below are resolved against it, and Dispose releases it.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Returns the managed wrapper for handle as IDataProvider, with transfer deciding who owns
		/// the reference.
		/// </summary>
		public static global::App.Interop.IDataProvider GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::App.Interop.IDataProvider> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Runs inside the constructor's base call, before the base class stores the handle, so
			// an object that does not implement bo.app.t is rejected with InvalidCastException
			// naming its actual Java class.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "bo.app.t"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Deletes the class reference and zeroes the field before base disposal, so a repeated
			// Dispose skips the delete instead of releasing the reference twice.
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IDataProviderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass yields a local reference; it is promoted to a global one because it
			// must outlive this constructor, then the local copy is deleted.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Returns the per-instance implementing class, not the interface reference.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IDataProviderInvoker); }
		}

		/// <summary>
		/// An instance field, unlike the static IDs of the enum wrappers, because each instance's
		/// class_ref may be a different implementing class, and an ID looked up on one class is
		/// tied to that class.
		/// </summary>
		IntPtr id_getItems;
		static Delegate cb_getItems;
#pragma warning disable 0169
		static Delegate GetAHandler ()
		{
			// Builds the callback delegate once and keeps it in a static field, so later requests
			// reuse the same delegate for n_GetItems.
			if (cb_getItems == null)
				cb_getItems = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetItems);
			return cb_getItems;
		}

		static IntPtr n_GetItems (IntPtr jnienv, IntPtr native__this)
		{
			// Entry point for Java calls: finds the managed object behind native__this without
			// taking ownership, since the calling Java frame owns that reference.
			global::App.Interop.IDataProvider __this = global::Java.Lang.Object.GetObject<global::App.Interop.IDataProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed collection is converted into a new local reference that Java receives as
			// the return value.
			return JavaCollection.ToLocalJniHandle (__this.GetItems ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='bo.app']/interface[@name='t']/method[@name='a' and count(parameter)=0]"
		public unsafe global::System.Collections.ICollection GetItems ()
		{
			// Java method a appears three times on this interface; the signature ()Collection
			// selects the overload with no parameters.
			if (id_getItems == IntPtr.Zero)
				id_getItems = JNIEnv.GetMethodID (class_ref, "a", "()Ljava/util/Collection;");
			// The returned Java collection is wrapped as an ICollection that owns its local
			// reference.
			return JavaCollection.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getItems), JniHandleOwnership.TransferLocalRef);
		}
		/// <summary>
		/// Per-instance ID for the a(Object) overload, kept separately from id_getItems because the
		/// signature differs.
		/// </summary>
		IntPtr id_transform;
		static Delegate cb_transform;
#pragma warning disable 0169
		static Delegate GetA_Ljava_lang_Object_Handler ()
		{
			// Creates the delegate for n_Transform on first request and reuses it afterwards.
			if (cb_transform == null)
				cb_transform = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Transform);
			return cb_transform;
		}

		static IntPtr n_Transform (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::App.Interop.IDataProvider __this = global::Java.Lang.Object.GetObject<global::App.Interop.IDataProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The argument is wrapped with DoNotTransfer as well, because Java still owns
			// native_p0 after the callback returns.
			global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The managed result becomes a local reference for Java to receive.
			return JNIEnv.ToLocalJniHandle (__this.Transform (p0));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='bo.app']/interface[@name='t']/method[@name='a' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		public unsafe global::Java.Lang.Object Transform (global::Java.Lang.Object p0)
		{
			// Same Java name a as GetItems and Matches; only the signature (Object)Object tells
			// this overload apart.
			if (id_transform == IntPtr.Zero)
				id_transform = JNIEnv.GetMethodID (class_ref, "a", "(Ljava/lang/Object;)Ljava/lang/Object;");
			// Temporary local reference for the argument, kept until the call returns.
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			// The returned object's local reference is owned by the wrapper that GetObject
			// returns.
			global::Java.Lang.Object __ret = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallObjectMethod  (Handle, id_transform, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// Released after the call, once Java no longer needs the argument.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}
		/// <summary>
		/// ID for the two-argument a overload that returns a boolean.
		/// </summary>
		IntPtr id_matches;
		static Delegate cb_matches;
#pragma warning disable 0169
		static Delegate GetA_Ljava_lang_Object_Ljava_lang_Object_Handler ()
		{
			// Same once-only delegate creation, here for a callback that returns bool.
			if (cb_matches == null)
				cb_matches = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_Matches);
			return cb_matches;
		}

		static bool n_Matches (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::App.Interop.IDataProvider __this = global::Java.Lang.Object.GetObject<global::App.Interop.IDataProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p1, JniHandleOwnership.DoNotTransfer);
			// The bool result goes back to Java directly, with no reference to create.
			return __this.Matches (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='bo.app']/interface[@name='t']/method[@name='a' and count(parameter)=2 and parameter[1][@type='java.lang.Object'] and parameter[2][@type='java.lang.Object']]"
		public unsafe bool Matches (global::Java.Lang.Object p0, global::Java.Lang.Object p1)
		{
			// Signature (Object, Object)Z selects the two-argument a overload returning a Java
			// boolean.
			if (id_matches == IntPtr.Zero)
				id_matches = JNIEnv.GetMethodID (class_ref, "a", "(Ljava/lang/Object;Ljava/lang/Object;)Z");
			// Each argument gets its own temporary local reference, and both stay valid until the
			// call returns.
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			IntPtr native_p1 = JNIEnv.ToLocalJniHandle (p1);
			// CallBooleanMethod returns a plain bool, so no result reference needs wrapping or
			// deleting.
			bool __ret = JNIEnv.CallBooleanMethod  (Handle, id_matches, new JValue (native_p0), new JValue (native_p1));
			// Both argument references are deleted after the call, in creation order.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			return __ret;
		}
		/// <summary>
		/// ID for Java method b, the only method of this interface under that name.
		/// </summary>
		IntPtr id_accept;
		static Delegate cb_accept;
#pragma warning disable 0169
		static Delegate GetB_Ljava_lang_Object_Handler ()
		{
			if (cb_accept == null)
				cb_accept = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Accept);
			// Returns the cached delegate for n_Accept, creating it on first request.
			return cb_accept;
		}

		static void n_Accept (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::App.Interop.IDataProvider __this = global::Java.Lang.Object.GetObject<global::App.Interop.IDataProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Accept returns nothing, so the callback has no value to convert back for Java.
			__this.Accept (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='bo.app']/interface[@name='t']/method[@name='b' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		public unsafe void Accept (global::Java.Lang.Object p0)
		{
			// Signature (Object)V marks a void method, matched by CallVoidMethod below.
			if (id_accept == IntPtr.Zero)
				id_accept = JNIEnv.GetMethodID (class_ref, "b", "(Ljava/lang/Object;)V");
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			JNIEnv.CallVoidMethod  (Handle, id_accept, new JValue (native_p0));
			// The argument reference is freed once the void call has returned.
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='bo.app']/class[@name='n']"
	[global::Android.Runtime.Register ("bo/app/n", DoNotGenerateAcw=true)]
	public abstract partial class AccessMode : global::Java.Lang.Enum {
		/// <summary>
		/// Static field ID for field a of bo/app/n, behind the Read property.
		/// </summary>
		static IntPtr read_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='bo.app']/class[@name='n']/field[@name='a' and @type='bo.app.n']"
		[Register ("a")]
		public static global::App.Interop.AccessMode Read {
			get {
				if (read_jfieldId == IntPtr.Zero)
					read_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "a", "Lbo/app/n;");
				// Read path for Read: static field value wrapped with TransferLocalRef, possibly
				// as an AccessModeInvoker since AccessMode is abstract.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, read_jfieldId);
				return global::Java.Lang.Object.GetObject<global::App.Interop.AccessMode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (read_jfieldId == IntPtr.Zero)
					read_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "a", "Lbo/app/n;");
				// Temporary reference for the new value, deleted once the static field holds it.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, read_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Field ID for b, behind Write.
		/// </summary>
		static IntPtr write_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='bo.app']/class[@name='n']/field[@name='b' and @type='bo.app.n']"
		[Register ("b")]
		public static global::App.Interop.AccessMode Write {
			get {
				if (write_jfieldId == IntPtr.Zero)
					write_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "b", "Lbo/app/n;");
				// Same read path as Read against field b.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, write_jfieldId);
				return global::Java.Lang.Object.GetObject<global::App.Interop.AccessMode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (write_jfieldId == IntPtr.Zero)
					write_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "b", "Lbo/app/n;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, write_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Field ID for c, behind Append.
		/// </summary>
		static IntPtr append_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='bo.app']/class[@name='n']/field[@name='c' and @type='bo.app.n']"
		[Register ("c")]
		public static global::App.Interop.AccessMode Append {
			get {
				if (append_jfieldId == IntPtr.Zero)
					append_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "c", "Lbo/app/n;");
				// Same read path as Read against field c.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, append_jfieldId);
				return global::Java.Lang.Object.GetObject<global::App.Interop.AccessMode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (append_jfieldId == IntPtr.Zero)
					append_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "c", "Lbo/app/n;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, append_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Cached handle for bo/app/n, shared by the properties above and the methods below.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("bo/app/n", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (AccessMode); }
		}

		/// <summary>
		/// Protected because AccessMode is abstract; wrappers for its handles come from
		/// AccessModeInvoker.
		/// </summary>
		protected AccessMode (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_valueOf_Ljava_lang_String_;

		// Metadata.xml XPath method reference: path="/api/package[@name='bo.app']/class[@name='n']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lbo/app/n;", "")]
		public static unsafe global::App.Interop.AccessMode ValueOf (string p0)
		{
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lbo/app/n;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Same valueOf flow as the other enum wrappers: temporary name string, static call,
			// owned result.
			global::App.Interop.AccessMode __ret = global::Java.Lang.Object.GetObject<global::App.Interop.AccessMode> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		static IntPtr id_values;

		// Metadata.xml XPath method reference: path="/api/package[@name='bo.app']/class[@name='n']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lbo/app/n;", "")]
		public static unsafe global::App.Interop.AccessMode[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lbo/app/n;");
			// Builds a managed AccessMode[] from the fresh Java array that values() returns,
			// taking over its reference.
			return (global::App.Interop.AccessMode[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::App.Interop.AccessMode));
		}

	}

	[global::Android.Runtime.Register ("bo/app/n", DoNotGenerateAcw=true)]
	internal partial class AccessModeInvoker : AccessMode {

		/// <summary>
		/// Concrete subclass registered for bo/app/n, so abstract AccessMode handles can still be
		/// wrapped.
		/// </summary>
		public AccessModeInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {
		}

		/// <summary>
		/// Reports this invoker as the managed type of the wrapper.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (AccessModeInvoker); }
		}
	}

}
