// Stand-in for Android.Content.Context, ContextWrapper and the app-wide services they hand out (Mono.Android).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Host;

namespace Android.Content
{
	public enum FileCreationMode { Private = 0, WorldReadable = 1, WorldWriteable = 2, Append = 32768 }

	public abstract partial class Context : Java.Lang.Object
	{
		public const string LocationService = "location", TelephonyService = "phone", InputMethodService = "input_method";
		/// <summary>The device this context runs on (a stale app's posts go to its own, ended, device).</summary>
		internal readonly Device Dev = Device.Current;

		/// <summary>
		/// Gives system resources in this stub; Android gives the app's own.
		/// </summary>
		public virtual Android.Content.Res.Resources Resources { get { return Android.Content.Res.Resources.System; } }
		public virtual ContentResolver ContentResolver { get; } = new ContentResolver ();
		public virtual PM.PackageManager PackageManager { get; } = new PM.PackageManager ();
		public virtual string PackageName { get { return PM.PackageManager.Manifest.Attribute ("package")?.Value; } }

		public string GetString (int resId) { return Resources.GetString (resId); }

		public virtual object GetSystemService (string name)
		{
			var services = Dev.Services;
			lock (services) {
				if (!services.TryGetValue (name, out var s))
					services [name] = s = name switch {
						LocationService => new Android.Locations.LocationManager (),
						TelephonyService => new Android.Telephony.TelephonyManager (),
						InputMethodService => new Android.Views.InputMethods.InputMethodManager (),
						_ => null
					};
				return s;
			}
		}

		/// <summary>Preferences kept in {app data}/shared_prefs/{name}.json, so they outlive a restart.</summary>
		public virtual ISharedPreferences GetSharedPreferences (string name, FileCreationMode mode)
		{
			var file = Path.Combine (Dev.Settings.AppDataDir, "shared_prefs", name + ".json");
			var services = Dev.Services;
			lock (services) {
				if (!services.TryGetValue (file, out var p)) services [file] = p = new SharedPreferences (file);
				return (ISharedPreferences)p;
			}
		}

		/// <summary>Registers the receiver; a sticky broadcast that matches (connectivity) is delivered as it registers.</summary>
		public virtual Intent RegisterReceiver (BroadcastReceiver receiver, IntentFilter filter)
		{
			Dev.Receivers.Add ((receiver, filter));
			Intent sticky = filter.Actions.Contains (Android.Net.ConnectivityManager.ConnectivityAction) ? Dev.NetworkIntent () : null;
			if (sticky != null) { var ctx = this; Dev.Ui.Post (() => receiver.OnReceive (ctx, sticky)); }
			return sticky;
		}

		public virtual void UnregisterReceiver (BroadcastReceiver receiver)
		{
			if (Dev.Receivers.RemoveAll (r => r.r == receiver) == 0) throw new Java.Lang.IllegalArgumentException ("Receiver not registered: " + receiver);
		}

		public virtual void SendBroadcast (Intent intent)
		{
			Dev.Broadcasts.Add (intent);
			var ctx = this;
			foreach (var r in Dev.Receivers.Where (r => r.f.Actions.Contains (intent.Action)).ToArray ())
				Dev.Ui.Post (() => r.r.OnReceive (ctx, intent));
		}

		/// <summary>Records the intent (a call, a web page); the device has no other apps to open it.</summary>
		public virtual void StartActivity (Intent intent) { Dev.StartedActivities.Add (intent); }
	}

	public partial class ContextWrapper : Context
	{
	}

	public class ContentResolver : Java.Lang.Object
	{
	}

	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		public abstract void OnReceive (Context context, Intent intent);
	}

	public class IntentFilter : Java.Lang.Object
	{
		public readonly List<string> Actions = new List<string> ();
		public IntentFilter (string action) { Actions.Add (action); }
	}

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class BroadcastReceiverAttribute : Attribute
	{
	}

	public class ComponentName : Java.Lang.Object
	{
		/// <summary>
		/// Both names are dropped in this stub; Android's ComponentName keeps them.
		/// </summary>
		public ComponentName (string pkg, string cls) { }
	}
}
