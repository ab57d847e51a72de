// Stand-in for Java.Interop.JavaObjectExtensions of Mono.Android.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Java.Interop
{
	public static class JavaObjectExtensions
	{
		// The same Java object seen as another bound type; fails when the Java object is not of that type.
		public static TResult JavaCast<TResult> (this IJavaObject instance) where TResult : class, IJavaObject
		{
			if (instance == null || instance is TResult)
				return (TResult) instance;
			var reg = (RegisterAttribute) Attribute.GetCustomAttribute (typeof (TResult), typeof (RegisterAttribute), false);
			if (reg != null && JavaSide.JavaVm.Find (reg.Name) is JavaSide.JClass c && !JavaSide.JavaVm.Deref (instance.Handle).Class.IsAssignableTo (c))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.", JNIEnv.GetClassNameFromInstance (instance.Handle), reg.Name.Replace ('/', '.')));
			return Java.Lang.Object.GetObject<TResult> (instance.Handle, JniHandleOwnership.DoNotTransfer);
		}

		public static IList<T> ToInteroperableCollection<T> (this IList<T> instance)
		{
			return instance == null || instance is IJavaObject ? instance : new JavaList<T> (instance);
		}

		public static ICollection<T> ToInteroperableCollection<T> (this ICollection<T> instance)
		{
			return instance == null || instance is IJavaObject ? instance : new JavaCollection<T> (instance);
		}
	}
}
