// Stand-in for Java.Lang.Thread, ICharSequence and IllegalStateException (Mono.Android).
using System;

namespace Java.Lang
{
	public class Thread : Object
	{
		public interface IUncaughtExceptionHandler : Android.Runtime.IJavaObject
		{
			void UncaughtException (Thread thread, Throwable ex);
		}

		/// <summary>
		/// Only stored here; Mono.Android passes it to java.lang.Thread's
		/// setDefaultUncaughtExceptionHandler.
		/// </summary>
		public static IUncaughtExceptionHandler DefaultUncaughtExceptionHandler { get; set; }
	}

	public interface ICharSequence : Android.Runtime.IJavaObject
	{
	}

}

namespace Java.Lang
{
	public class IllegalStateException : RuntimeException
	{
		public IllegalStateException (string message) : base (message) { }
	}
}
