// Stand-in for the Android device that hosts the app: settings, the running activity, what is shown, and the user's hands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.Host
{
	/// <summary>What the device knows about itself.</summary>
	public class DeviceSettings
	{
		public string AppDataDir, ExternalStorageDir;
		public string PhoneNumber = "", Carrier = "", SimSerial = "", AndroidId = "";
		public string Manufacturer = "Host", Model = "Device", Release = "4.4";
		public int ScreenWidth = 480, ScreenHeight = 800;
		public float Density = 1.5f;
		public double? Latitude, Longitude;
	}

	public class Device : IDisposable
	{
		public static Device Current { get; private set; }
		public DeviceSettings Settings { get; }
		public Assembly App { get; private set; }
		public AppResources Res { get; private set; }
		public UiThread Ui { get; }
		public Activity Activity { get; internal set; }
		internal View Focused;
		/// <summary>Dialogs and toasts on screen, bottom first.</summary>
		public List<Java.Lang.Object> Shown { get; } = new List<Java.Lang.Object> ();
		public List<Intent> StartedActivities { get; } = new List<Intent> ();
		public List<Intent> Broadcasts { get; } = new List<Intent> ();
		internal readonly List<(BroadcastReceiver r, IntentFilter f)> Receivers = new List<(BroadcastReceiver, IntentFilter)> ();
		internal readonly List<Action> FixListeners = new List<Action> ();
		internal readonly Dictionary<string, object> Services = new Dictionary<string, object> ();
		public bool Ended { get; private set; }
		public Exception Crash { get; private set; }
		public event Action AppEnded;

		public Device (DeviceSettings settings)
		{
			Settings = settings;
			Directory.CreateDirectory (settings.AppDataDir);
			Directory.CreateDirectory (settings.ExternalStorageDir);
			Ui = new UiThread ();
			Ui.OnCrash = e => {
				if (!Android.Runtime.AndroidEnvironment.RaiseUnhandled (e)) { Crash = e; End (); }
			};
			Current = this;
			BugSense.Xamarin.BugSenseHandler.Instance = new BugSense.Xamarin.BugSenseHandler ();
			PushSharp.Client.PushClient.Registrations.Clear ();
			PushSharp.Client.PushClient.RegistrationId = "";
			Com.Facebook.Settings.PublishedInstalls.Clear ();
		}

		/// <summary>Loads the app assembly and starts its MainLauncher activity (OnCreate, OnStart, OnResume) from the launcher, or with a notification's intent.</summary>
		public void Start (Assembly app, Intent intent = null)
		{
			App = app;
			Res = new AppResources (app);
			var type = app.GetTypes ().First (t => t.GetCustomAttribute<ActivityAttribute> ()?.MainLauncher == true);
			Ui.Invoke (() => {
				var a = (Activity)Activator.CreateInstance (type);
				Activity = a;
				a.Intent = intent ?? new Intent (Intent.ActionMain);
				a.Create ();
			});
			WaitIdle ();
		}

		/// <summary>Ends the app: no more UI messages run.</summary>
		public void End ()
		{
			if (Ended) return;
			Ended = true;
			Ui.Stop ();
			AppEnded?.Invoke ();
			if (Ui.IsCurrent) throw new AppEndedException ();
		}

		/// <summary>Waits until the UI queue stays idle for a short while (or the timeout passes).</summary>
		public bool WaitIdle (int timeoutMs = 60000)
		{
			var until = UiThread.Now + timeoutMs;
			while (UiThread.Now < until && !Ended) {
				long seen = Ui.Handled;
				if (Ui.Idle) {
					Thread.Sleep (150);
					if (Ui.Idle && Ui.Handled == seen) return true;
				} else Thread.Sleep (10);
			}
			return Ended;
		}

		/// <summary>Waits until the condition holds (checked on the UI thread).</summary>
		public bool WaitFor (Func<bool> condition, int timeoutMs = 10000)
		{
			var until = UiThread.Now + timeoutMs;
			while (UiThread.Now < until && !Ended) {
				bool ok = false;
				Ui.Invoke (() => ok = condition (), until);
				if (ok) return true;
				Thread.Sleep (50);
			}
			return false;
		}

		void Do (Action a) { if (Ended) throw new InvalidOperationException ("The app has ended."); Ui.Invoke (a); WaitIdle (); }

		IEnumerable<View> Roots ()
		{
			var r = new List<View> ();
			for (int i = Shown.Count - 1; i >= 0; i--) if (Shown [i] is Dialog d && d.Content != null) r.Add (d.Content);
			if (Activity?.Content != null) r.Add (Activity.Content);
			return r;
		}

		/// <summary>The shown view with that id name (or, for views without an id, that class name), topmost dialog first;
		/// "list[2]/name" is the view with that name in item 2 of a list, gallery or grid.</summary>
		public View Find (string idName)
		{
			View found = null;
			var m = System.Text.RegularExpressions.Regex.Match (idName, @"^(\w+)\[(\d+)\]/(.+)$");
			Ui.Invoke (() => {
				found = Roots ().Select (v => v.FindShown (m.Success ? m.Groups [1].Value : idName)).FirstOrDefault (v => v != null);
				if (m.Success && found is AdapterView a && int.Parse (m.Groups [2].Value) < a.Count)
					found = a.ItemView (int.Parse (m.Groups [2].Value)).FindShown (m.Groups [3].Value);
				else if (m.Success) found = null;
			});
			return found ?? throw new ArgumentException ("No view shown with id " + idName);
		}

		/// <summary>A finger on the view: a field takes the focus, an enabled view is clicked.</summary>
		public void Tap (string idName)
		{
			var v = Find (idName);
			if (!v.Enabled) throw new ArgumentException (idName + " is disabled");
			Do (() => { if (v is EditText) v.RequestFocus (); v.PerformClick (); });
		}
		public void Type (string idName, string text) { var v = (TextView)Find (idName); Do (() => { v.RequestFocus (); v.Text = text; }); }
		public void PickItem (string idName, int index)
		{
			var v = (IPickable)Find (idName);
			int n = 0;
			Ui.Invoke (() => n = v.Picks);
			if (index < 0 || index >= n) throw new ArgumentException (idName + " has no item " + index);
			Do (() => v.PickItem (index));
		}
		/// <summary>Drags the map with that id (or class name) by (dx, dy) pixels.</summary>
		public void DragMap (string idName, int dx, int dy) { var m = (Android.GoogleMaps.MapView)Find (idName); Do (() => m.Drag (dx, dy)); }
		public bool Connected { get; private set; } = true;

		/// <summary>The CONNECTIVITY_ACTION broadcast for the current state (sticky: a receiver gets it as it registers).</summary>
		internal Intent NetworkIntent ()
		{
			var i = new Intent (Android.Net.ConnectivityManager.ConnectivityAction);
			if (!Connected) i.PutExtra (Android.Net.ConnectivityManager.ExtraNoConnectivity, true);
			return i;
		}

		/// <summary>Turns the network off or on; registered receivers hear of it.</summary>
		public void SetNetwork (bool connected) { Connected = connected; Do (() => Activity?.SendBroadcast (NetworkIntent ())); }

		public void SetFix (double lat, double lng)
		{
			Settings.Latitude = lat; Settings.Longitude = lng;
			Do (() => { foreach (var l in FixListeners.ToArray ()) l (); });
		}

		/// <summary>Presses a dialog's button, or failing that a shown button, with that text.</summary>
		public void DialogButton (string text)
		{
			View b = null;
			Ui.Invoke (() => b = Roots ().Select (v => v.FindText (text)).FirstOrDefault (v => v != null));
			if (b == null) throw new ArgumentException ("No button shown with text " + text);
			Do (() => b.PerformClick ());
		}

		/// <summary>The home button: the app goes to the background (OnPause, OnStop).</summary>
		public void Home () { Do (() => { if (!Background) Activity.Stop (); Background = true; }); }
		public bool Background { get; private set; }

		/// <summary>The intent of a tap on the app's notification: the launcher's, with the notification's extras.</summary>
		public static Intent Notification (IDictionary<string, string> extras)
		{
			var i = new Intent (Intent.ActionMain);
			foreach (var e in extras) i.PutExtra (e.Key, e.Value);
			return i;
		}

		/// <summary>A tap on the app's notification while the app runs: the activity gets its intent and resumes.</summary>
		public void OpenNotification (IDictionary<string, string> extras) { var i = Notification (extras); Do (() => { Activity.Resume (i, Background); Background = false; }); }

		/// <summary>The app picked from the recent apps: back from the background with the intent it has.</summary>
		public void Recents () { Do (() => { if (Background) Activity.Resume (null, true); Background = false; }); }

		public void Back ()
		{
			Do (() => {
				var d = Shown.OfType<Dialog> ().LastOrDefault ();
				if (d != null) { if (d.Cancelable) d.Cancel (); }
				else Activity?.OnBackPressed ();
			});
		}

		public void Dispose () { Quit (); }
		public void Quit () { if (!Ended) { try { if (!Background) Ui.Invoke (() => Activity?.Stop (), UiThread.Now + 60000); } catch (Exception) { } End (); } }

		/// <summary>The screen as text: the content view, then each dialog and toast shown.</summary>
		public string Render ()
		{
			var sb = new StringBuilder ();
			if (Ended) return Crash != null ? "[app crashed: " + Crash.GetType ().Name + ": " + Crash.Message + "]\n" : "[app ended]\n";
			if (Background) return "[app in the background]\n";
			Ui.Invoke (() => {
				Activity?.Content?.Render (sb, 0);
				foreach (var s in Shown) {
					if (s is Toast t) { sb.AppendLine ("[toast] " + t.Text); continue; }
					var d = (Dialog)s;
					sb.AppendLine ("[dialog" + (d.Title != null ? " " + d.Title : "") + "]");
					d.Render (sb);
				}
			});
			return sb.ToString ();
		}
	}
}
