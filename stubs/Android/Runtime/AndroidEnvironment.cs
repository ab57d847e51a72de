// Stand-in for Android.Runtime.AndroidEnvironment of Mono.Android: the unhandled-exception event that the host raises.
using System;

namespace Android.Runtime
{
	public class RaiseThrowableEventArgs : EventArgs
	{
		public RaiseThrowableEventArgs (Exception e) { Exception = e; }
		public Exception Exception { get; private set; }
		public bool Handled { get; set; }
	}

	public static partial class AndroidEnvironment
	{
		public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

		// Called by the host when an exception leaves app code; true when a handler marked it handled.
		internal static bool RaiseUnhandled (Exception e)
		{
			var handler = UnhandledExceptionRaiser;
			if (handler == null)
				return false;
			var args = new RaiseThrowableEventArgs (e);
			foreach (EventHandler<RaiseThrowableEventArgs> h in handler.GetInvocationList ())
				h (null, args);
			return args.Handled;
		}
	}
}
