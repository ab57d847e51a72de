// Stand-in for Android.Runtime.AndroidEnvironment (Mono.Android): the hook raised for an exception that reaches the UI thread's loop.
using System;

namespace Android.Runtime
{
	public class RaiseThrowableEventArgs : EventArgs
	{
		public RaiseThrowableEventArgs (Exception e) { Exception = e; }
		public Exception Exception { get; }
		public bool Handled { get; set; }
	}

	public static class AndroidEnvironment
	{
		public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;
		internal static void Raise (RaiseThrowableEventArgs e) { UnhandledExceptionRaiser?.Invoke (null, e); }
	}
}
