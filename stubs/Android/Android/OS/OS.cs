// Stand-in for Android.OS (Mono.Android): Bundle, Build, Environment, Process, SystemClock.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Host;

namespace Android.OS
{
	public interface IParcelable : Android.Runtime.IJavaObject
	{
	}

	public partial class Bundle : Java.Lang.Object
	{
		internal readonly Dictionary<string, object> Values;
		public Bundle () { Values = new Dictionary<string, object> (); }
		public Bundle (Bundle b) { Values = new Dictionary<string, object> (b.Values); }
		public string GetString (string key) { return Values.TryGetValue (key, out var v) ? v as string : null; }
		public override string ToString () { return "Bundle[{" + string.Join (", ", Values.Select (p => p.Key + "=" + p.Value)) + "}]"; }
	}

	public static class Build
	{
		public static string Manufacturer { get { return Device.Current.Settings.Manufacturer; } }
		public static string Model { get { return Device.Current.Settings.Model; } }
		public static class VERSION
		{
			public static string Release { get { return Device.Current.Settings.Release; } }
		}
	}

	public static class Environment
	{
		public static Java.IO.File ExternalStorageDirectory { get { return new Java.IO.File (Device.Current.Settings.ExternalStorageDir); } }
	}

	public static class Process
	{
		public static int MyPid () { return System.Environment.ProcessId; }
		/// <summary>Ends the app on the device; the host process goes on.</summary>
		public static void KillProcess (int pid) { Device.Current.End (); }
	}

	public static class SystemClock
	{
		public static long UptimeMillis () { return UiThread.Now; }
	}
}

namespace Android.OS
{
	public interface IBinder : Android.Runtime.IJavaObject
	{
	}

	public class Binder : Java.Lang.Object, IBinder
	{
		internal static readonly Binder Token = new Binder ();
	}
}
