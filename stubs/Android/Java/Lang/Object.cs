// Stand-in for Java.Lang.Object of Mono.Android: the managed peer of an object that the Android/JNI stand-in holds.
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using Android.Runtime;
using JavaSide;

namespace Java.Lang
{
	public partial class Object : IJavaObject, IDisposable
	{
		IntPtr handle;
		// Made by managed code: its Java object is made when its handle is first needed.
		bool peer, ownPeer;

		public IntPtr Handle {
			get {
				if (handle == IntPtr.Zero && peer) {
					peer = false;
					ownPeer = true;
					var o = JavaVm.ClassFor (GetType ()).New ();
					o.Peer = this;
					handle = JavaVm.NewRef (o);
				}
				return handle;
			}
			protected set { SetHandle (value, JniHandleOwnership.DoNotTransfer); }
		}

		public Object ()
		{
			peer = true;
		}

		// Wraps a Java object that the stand-in holds; the wrapper keeps its own reference.
		public Object (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle == IntPtr.Zero)
				return;
			this.handle = JNIEnv.NewGlobalRef (handle);
			JNIEnv.Release (handle, transfer);
		}

		// Used by bound constructors: the Java object made for this managed object.
		protected void SetHandle (IntPtr value, JniHandleOwnership transfer)
		{
			peer = false;
			handle = value == IntPtr.Zero ? IntPtr.Zero : JNIEnv.NewGlobalRef (value);
			JNIEnv.Release (value, transfer);
			var o = JavaVm.Deref (handle);
			if (o != null && o.Peer == null)
				o.Peer = this;
		}

		protected virtual IntPtr ThresholdClass { get { return IntPtr.Zero; } }
		protected virtual Type ThresholdType { get { return GetType (); } }

		public static T GetObject<T> (IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
		{
			return (T) GetObject (handle, transfer, typeof (T));
		}

		public static T GetObject<T> (IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
		{
			return (T) GetObject (handle, transfer, typeof (T));
		}

		// The managed object for a handle: the peer when managed code made it, else a new wrapper of the best fitting bound type.
		internal static IJavaObject GetObject (IntPtr handle, JniHandleOwnership transfer, Type type)
		{
			var o = JavaVm.Deref (handle);
			if (o == null)
				return null;
			if (o.Peer != null && type.IsInstanceOfType (o.Peer)) {
				JNIEnv.Release (handle, transfer);
				return o.Peer;
			}
			try {
				return (IJavaObject) Activator.CreateInstance (JavaVm.TypeFor (o.Class, type), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object [] { handle, transfer }, null);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				throw;
			}
		}

		public void Dispose ()
		{
			Dispose (true);
		}

		protected virtual void Dispose (bool disposing)
		{
			if (handle != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (handle);
			handle = IntPtr.Zero;
		}

		// Java's equals: the same Java object, or equal values for strings and numbers.
		public override bool Equals (object obj)
		{
			if (ReferenceEquals (this, obj))
				return true;
			var other = obj as Object;
			if (other == null || handle == IntPtr.Zero || other.handle == IntPtr.Zero)
				return false;
			return JavaVm.Deref (handle).Equals (JavaVm.Deref (other.handle));
		}

		public override int GetHashCode ()
		{
			return IsManaged ? RuntimeHelpers.GetHashCode (this) : JavaVm.Deref (handle).GetHashCode ();
		}

		public override string ToString ()
		{
			return IsManaged ? base.ToString () : JavaVm.Deref (handle).ToString ();
		}

		// No Java-side stand-in object behind it, only the one made for this managed object.
		bool IsManaged {
			get { return handle == IntPtr.Zero || ownPeer; }
		}

		public static implicit operator Object (string value)
		{
			return value == null ? null : new Object (JNIEnv.NewString (value), JniHandleOwnership.TransferLocalRef);
		}

		public static explicit operator string (Object value)
		{
			return value?.ToString ();
		}
	}
}
