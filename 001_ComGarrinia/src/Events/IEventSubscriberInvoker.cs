/*
 * Lets managed code call a Java object that implements the subscriber interface, and routes Java
 * calls of trigger back into managed code. The constructor checks the handle's type, then keeps a
 * global reference to the object's concrete Java class. Trigger uses that reference to resolve its
 * method ID, and Dispose releases it.
 */
using System;
using Android.Runtime;

namespace Com.Garrinia.Events
{
	[global::Android.Runtime.Register ("com/garrinia/events/IEventSubscriber", DoNotGenerateAcw=true)]
	internal class IEventSubscriberInvoker : Java.Lang.Object, IEventSubscriber	{
		/// <summary>
		/// A per-instance global reference to the wrapped object's own class, so method IDs come
		/// from the implementing class rather than from the interface.
		/// </summary>
		IntPtr class_ref;
		public static IEventSubscriber GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IEventSubscriber> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Rejects handles whose object does not implement the interface, naming the actual
			// Java class in the exception.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.", 
						JNIEnv.GetClassNameFromInstance (handle), "com.garrinia.events.IEventSubscriber"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Frees the global class reference before the base dispose runs; zeroing it means a
			// repeated Dispose skips this step.
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IEventSubscriberInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static readonly IntPtr java_class_ref = JNIEnv.FindClass ("com/garrinia/events/IEventSubscriber");

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IEventSubscriberInvoker); }
		}

		static Delegate cb_trigger_Ljava_lang_Object_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the native-callable delegate for n_Trigger once and caches it in the static
		/// field.
		/// </summary>
		static Delegate GetTrigger_Ljava_lang_Object_Handler ()
		{
			if (cb_trigger_Ljava_lang_Object_ == null)
				cb_trigger_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Trigger_Ljava_lang_Object_);
			return cb_trigger_Ljava_lang_Object_;
		}

		static void n_Trigger_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Uses DoNotTransfer because both references belong to the JNI caller and must not be
			// freed by the wrappers.
			global::Com.Garrinia.Events.IEventSubscriber __this = global::Java.Lang.Object.GetObject<global::Com.Garrinia.Events.IEventSubscriber> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Trigger (p0);
		}
#pragma warning restore 0169

		IntPtr id_trigger_Ljava_lang_Object_;
		public void Trigger (global::Java.Lang.Object p0)
		{
			// The ID is cached per instance because class_ref can differ between invokers.
			if (id_trigger_Ljava_lang_Object_ == IntPtr.Zero)
				id_trigger_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "trigger", "(Ljava/lang/Object;)V");
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			JNIEnv.CallVoidMethod  (Handle, id_trigger_Ljava_lang_Object_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
		}

	}
}
