// Stand-in for Java.Lang.Throwable and Java.Lang.Exception of Mono.Android.
using System;
using Android.Runtime;

namespace Java.Lang
{
	public partial class Throwable : System.Exception, IJavaObject
	{
		public Throwable () { }
		public Throwable (string message) : base (message) { }
		public IntPtr Handle { get; protected set; }
		public void Dispose () { }
	}

	public partial class Exception : Throwable
	{
		public Exception () { }
		public Exception (string message) : base (message) { }
	}
}
