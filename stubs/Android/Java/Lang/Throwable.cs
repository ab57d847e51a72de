// Stand-in for Java.Lang.Throwable, Java.Lang.Exception and the Java errors that JNI calls raise (Mono.Android).
using System;
using Android.Runtime;

namespace Java.Lang
{
	public partial class Throwable : System.Exception, IJavaObject
	{
		public Throwable () { }
		public Throwable (string message) : base (message) { }
		/// <summary>
		/// Zero for objects from these constructors; Mono.Android's constructors create a Java
		/// throwable.
		/// </summary>
		public IntPtr Handle { get; protected set; }
		public void Dispose () { }
	}

	public partial class Exception : Throwable
	{
		public Exception () { }
		public Exception (string message) : base (message) { }
	}

	public partial class Error : Throwable
	{
		public Error (string message) : base (message) { }
	}

	public partial class NoSuchMethodError : Error
	{
		public NoSuchMethodError (string message) : base (message) { }
	}

	public partial class NoSuchFieldError : Error
	{
		public NoSuchFieldError (string message) : base (message) { }
	}

	public partial class AbstractMethodError : Error
	{
		public AbstractMethodError (string message) : base (message) { }
	}

	public partial class ClassNotFoundException : Exception
	{
		public ClassNotFoundException (string message) : base (message) { }
	}

	public partial class RuntimeException : Exception
	{
		public RuntimeException (string message) : base (message) { }
	}

	public partial class IllegalArgumentException : RuntimeException
	{
		public IllegalArgumentException (string message) : base (message) { }
	}

	public partial class NullPointerException : RuntimeException
	{
		public NullPointerException (string message) : base (message) { }
	}
}
