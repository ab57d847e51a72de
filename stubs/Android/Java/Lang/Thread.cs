// Stand-in for Java.Lang.Thread, ICharSequence, Runnable and IllegalArgumentException (Mono.Android).
using System;

namespace Java.Lang
{
	public class Thread : Object
	{
		public interface IUncaughtExceptionHandler : Android.Runtime.IJavaObject
		{
			void UncaughtException (Thread thread, Throwable ex);
		}

		public static IUncaughtExceptionHandler DefaultUncaughtExceptionHandler { get; set; }
	}

	public interface ICharSequence : Android.Runtime.IJavaObject
	{
	}

	public class IllegalArgumentException : RuntimeException
	{
		public IllegalArgumentException (string message) : base (message) { }
	}

	public class RuntimeException : Exception
	{
		public RuntimeException (string message) : base (message) { }
	}
}

namespace Java.Lang
{
	public class IllegalStateException : RuntimeException
	{
		public IllegalStateException (string message) : base (message) { }
	}
}
