// Stand-in for Android.Runtime.JNIEnv, JValue and JNINativeWrapper of Mono.Android: JNI calls served by the Java-side stand-ins in stubs/Android/JavaSide.
using System;
using JavaSide;

namespace Android.Runtime
{
	public struct JValue
	{
		internal long j;
		internal IntPtr l;
		internal bool IsReference;

		public JValue (IntPtr handle) { j = 0; l = handle; IsReference = true; }
		public JValue (bool value) { j = value ? 1 : 0; l = IntPtr.Zero; IsReference = false; }
		public JValue (sbyte value) { j = value; l = IntPtr.Zero; IsReference = false; }
		public JValue (int value) { j = value; l = IntPtr.Zero; IsReference = false; }
		public JValue (long value) { j = value; l = IntPtr.Zero; IsReference = false; }
		public JValue (IJavaObject value) : this (value == null ? IntPtr.Zero : value.Handle) { }
	}

	public static class JNINativeWrapper
	{
		/// <summary>
		/// Returns the delegate unchanged, unlike Mono.Android, which wraps it so that a managed
		/// exception is passed on to Java.
		/// </summary>
		public static Delegate CreateDelegate (Delegate dlg)
		{
			return dlg;
		}
	}

	public static class JNIEnv
	{
		#region classes, methods and fields
		public static IntPtr FindClass (string classname)
		{
			return JavaVm.NewRef (JavaVm.FindOrThrow (classname));
		}

		public static IntPtr FindClass (string classname, ref IntPtr cachedJniClassHandle)
		{
			if (cachedJniClassHandle == IntPtr.Zero)
				cachedJniClassHandle = FindClass (classname);
			return cachedJniClassHandle;
		}

		static JClass Class (IntPtr jclass)
		{
			return JavaVm.Deref (jclass) as JClass ?? throw new InvalidOperationException ("JNI ERROR: not a class reference");
		}

		public static IntPtr GetMethodID (IntPtr kls, string name, string signature)
		{
			var c = Class (kls);
			var m = c.FindMethod (name, signature, false) ?? throw new Java.Lang.NoSuchMethodError ("no non-static method \"L" + c.Name + ";." + name + signature + "\"");
			return JavaVm.NewId (m);
		}

		public static IntPtr GetStaticMethodID (IntPtr jclass, string name, string signature)
		{
			var c = Class (jclass);
			var m = c.FindMethod (name, signature, true) ?? throw new Java.Lang.NoSuchMethodError ("no static method \"L" + c.Name + ";." + name + signature + "\"");
			return JavaVm.NewId (m);
		}

		public static IntPtr GetStaticFieldID (IntPtr jclass, string name, string sig)
		{
			var c = Class (jclass);
			if (!c.Fields.TryGetValue (name, out var f) || f.Sig != sig)
				throw new Java.Lang.NoSuchFieldError ("no \"" + sig + "\" field \"" + name + "\" in class \"L" + c.Name + ";\"");
			return JavaVm.NewId (f);
		}

		public static IntPtr GetStaticObjectField (IntPtr jclass, IntPtr jfieldID)
		{
			return JavaVm.NewRef (JavaVm.Id<JField> (jfieldID).Value);
		}

		public static void SetStaticField (IntPtr jclass, IntPtr jfieldID, IntPtr val)
		{
			JavaVm.Id<JField> (jfieldID).Value = JavaVm.Deref (val);
		}
		#endregion

		#region references
		public static IntPtr NewString (string text)
		{
			return text == null ? IntPtr.Zero : JavaVm.NewRef (new JString (text));
		}

		public static string GetString (IntPtr value, JniHandleOwnership transfer)
		{
			if (value == IntPtr.Zero)
				return null;
			var s = JavaVm.Deref (value).ToString ();
			Release (value, transfer);
			return s;
		}

		internal static void Release (IntPtr handle, JniHandleOwnership transfer)
		{
			if (transfer != JniHandleOwnership.DoNotTransfer)
				JavaVm.DeleteRef (handle);
		}

		public static IntPtr NewLocalRef (IntPtr jobject) { return JavaVm.NewRef (JavaVm.Deref (jobject)); }
		/// <summary>
		/// Global and local references come from one table in this stub, so either delete call
		/// frees either kind; JNI keeps the two kinds apart.
		/// </summary>
		public static IntPtr NewGlobalRef (IntPtr jobject) { return JavaVm.NewRef (JavaVm.Deref (jobject)); }
		public static void DeleteLocalRef (IntPtr jobject) { JavaVm.DeleteRef (jobject); }
		public static void DeleteGlobalRef (IntPtr jobject) { JavaVm.DeleteRef (jobject); }

		public static IntPtr ToLocalJniHandle (IJavaObject value)
		{
			return value == null ? IntPtr.Zero : NewLocalRef (value.Handle);
		}

		public static bool IsSameObject (IntPtr ref1, IntPtr ref2)
		{
			return JavaVm.Deref (ref1) == JavaVm.Deref (ref2);
		}

		public static IntPtr GetObjectClass (IntPtr jobject)
		{
			return JavaVm.NewRef (JavaVm.Deref (jobject).Class);
		}

		public static bool IsInstanceOf (IntPtr obj, IntPtr clazz)
		{
			var o = JavaVm.Deref (obj);
			return o == null || o.Class.IsAssignableTo (Class (clazz));
		}

		public static string GetClassNameFromInstance (IntPtr jobject)
		{
			return JavaVm.Deref (jobject).Class.Name.Replace ('/', '.');
		}

		public static Array GetArray (IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
		{
			if (array_ptr == IntPtr.Zero)
				return null;
			var items = ((JArray) JavaVm.Deref (array_ptr)).Items;
			var r = Array.CreateInstance (element_type, items.Length);
			for (int i = 0; i < items.Length; i++)
				r.SetValue (JavaVm.ToManaged (items [i], element_type), i);
			Release (array_ptr, transfer);
			return r;
		}
		#endregion

		#region objects
		public static IntPtr NewObject (IntPtr jclass, IntPtr jmethod, params JValue[] parms)
		{
			var m = JavaVm.Id<JMethod> (jmethod);
			var o = Class (jclass).New ();
			JavaVm.Invoke (m, o, JavaVm.FromJValues (m, parms), false);
			return JavaVm.NewRef (o);
		}

		// A Java object for a managed subclass of a bound class, built with the bound class's constructor.
		public static IntPtr CreateInstance (Type type, string signature, params JValue[] constructorParameters)
		{
			var c = JavaVm.ClassFor (type);
			var m = c.FindMethod ("<init>", signature, false) ?? throw new Java.Lang.NoSuchMethodError ("<init>" + signature);
			var o = c.New ();
			JavaVm.Invoke (m, o, JavaVm.FromJValues (m, constructorParameters), false);
			return JavaVm.NewRef (o);
		}
		#endregion

		#region calls
		static object Call (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue[] parms, bool isStatic, bool virtualCall)
		{
			var m = JavaVm.Id<JMethod> (jmethod);
			if (m.Static != isStatic)
				throw new Java.Lang.Error ("JNI ERROR: " + m.Name + m.Sig + (m.Static ? " is static" : " is not static"));
			return JavaVm.Invoke (m, isStatic ? null : JavaVm.Deref (jobject), JavaVm.FromJValues (m, parms), virtualCall);
		}

		static IntPtr Ref (object o) { return JavaVm.NewRef (JavaVm.ToJava (o)); }

		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod, params JValue[] parms) { Call (jobject, IntPtr.Zero, jmethod, parms, false, true); }
		public static bool CallBooleanMethod (IntPtr jobject, IntPtr jmethod, params JValue[] parms) { return (bool) Call (jobject, IntPtr.Zero, jmethod, parms, false, true); }
		public static int CallIntMethod (IntPtr jobject, IntPtr jmethod, params JValue[] parms) { return Convert.ToInt32 (Call (jobject, IntPtr.Zero, jmethod, parms, false, true)); }
		public static long CallLongMethod (IntPtr jobject, IntPtr jmethod, params JValue[] parms) { return Convert.ToInt64 (Call (jobject, IntPtr.Zero, jmethod, parms, false, true)); }
		public static IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod, params JValue[] parms) { return Ref (Call (jobject, IntPtr.Zero, jmethod, parms, false, true)); }
		public static IntPtr CallNonvirtualObjectMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) { return Ref (Call (jobject, jclass, jmethod, parms, false, false)); }

		public static void CallStaticVoidMethod (IntPtr jclass, IntPtr jmethod, params JValue[] parms) { Call (IntPtr.Zero, jclass, jmethod, parms, true, false); }
		public static bool CallStaticBooleanMethod (IntPtr jclass, IntPtr jmethod, params JValue[] parms) { return (bool) Call (IntPtr.Zero, jclass, jmethod, parms, true, false); }
		public static int CallStaticIntMethod (IntPtr jclass, IntPtr jmethod, params JValue[] parms) { return Convert.ToInt32 (Call (IntPtr.Zero, jclass, jmethod, parms, true, false)); }
		public static IntPtr CallStaticObjectMethod (IntPtr jclass, IntPtr jmethod, params JValue[] parms) { return Ref (Call (IntPtr.Zero, jclass, jmethod, parms, true, false)); }
		#endregion
	}
}
