// Stand-in for an Android phone running the app: prints the screen as text after each change and takes the user's commands.
// Settings (environment variables):
//   DEVICE_APP        app assembly (default: Passenger.dll beside this program)
//   DEVICE_DATA       app data folder, where shared preferences are kept (default: ./device/data)
//   DEVICE_SDCARD     external storage folder (default: ./device/sdcard)
//   DEVICE_PHONE, DEVICE_CARRIER, DEVICE_SIM, DEVICE_ANDROID_ID   line number, carrier name, SIM serial, android_id
//   DEVICE_SCREEN     width x height in pixels (default 480x800); DEVICE_DENSITY (default 1.5)
//   DEVICE_GPS        the fix as "lat,lng" (default: none)
//   DEVICE_NOTIFICATION   the extras of a notification whose tap starts the app, as for the notification command (default: none, the launcher starts it)
// (<id> is a view's id name, or the class name of a view without one, e.g. MyMapView); list[2]/<id> is a view in item 2 of a list
// Commands: tap <id> | type <id> <text> | pick <id> <index> (list/gallery item, map pin, or seek bar progress) | drag <id> <dx> <dy> (map, pixels) | button <text> | back
//   | home (the app to the background) | recents (back from the background) | notification <key>=<value> ... (a tap on the app's notification with those extras; "..." holds spaces, " " is one space)
//   | gps <lat> <lng> | network on|off | screen | quit
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Android.Host;

static class Program
{
	static readonly object outLock = new object ();
	static string shown;
	static int started;

	static string Env (string name, string def) { var v = Environment.GetEnvironmentVariable (name); return string.IsNullOrEmpty (v) ? def : v; }

	/// <summary>key=value pairs, a value with spaces in double quotes.</summary>
	static Dictionary<string, string> Extras (string s) { return Regex.Matches (s, "(\\S+?)=(?:\"([^\"]*)\"|(\\S*))").ToDictionary (m => m.Groups [1].Value, m => m.Groups [2].Success ? m.Groups [2].Value : m.Groups [3].Value); }

	static int Main ()
	{
		var inv = CultureInfo.InvariantCulture;
		var s = new DeviceSettings {
			AppDataDir = Path.GetFullPath (Env ("DEVICE_DATA", "device/data")),
			ExternalStorageDir = Path.GetFullPath (Env ("DEVICE_SDCARD", "device/sdcard")),
			PhoneNumber = Env ("DEVICE_PHONE", ""), Carrier = Env ("DEVICE_CARRIER", ""),
			SimSerial = Env ("DEVICE_SIM", ""), AndroidId = Env ("DEVICE_ANDROID_ID", ""),
			Density = float.Parse (Env ("DEVICE_DENSITY", "1.5"), inv)
		};
		var size = Env ("DEVICE_SCREEN", "480x800").Split ('x');
		s.ScreenWidth = int.Parse (size [0]); s.ScreenHeight = int.Parse (size [1]);
		var gps = Env ("DEVICE_GPS", "");
		if (gps != "") { var p = gps.Split (','); s.Latitude = double.Parse (p [0], inv); s.Longitude = double.Parse (p [1], inv); }

		var device = new Device (s);
		device.AppEnded += () => { Print (device, true); Environment.Exit (device.Crash != null ? 1 : 0); };
		var notification = Env ("DEVICE_NOTIFICATION", "");
		device.Start (Assembly.LoadFrom (Env ("DEVICE_APP", Path.Combine (AppContext.BaseDirectory, "Passenger.dll"))), notification == "" ? null : Device.Notification (Extras (notification)));
		Print (device, false);
		new Thread (() => { while (true) { Thread.Sleep (300); if (device.Ui.Idle) Print (device, false); } }) { IsBackground = true }.Start ();

		string line;
		while ((line = Console.ReadLine ()) != null) {
			var w = line.Trim ().Split (' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			try {
				switch (w [0]) {
				case "tap": device.Tap (w [1]); break;
				case "type": device.Type (w [1], w.Length > 2 ? w [2] : ""); break;
				case "pick": device.PickItem (w [1], int.Parse (w [2])); break;
				case "drag": var d = w [2].Split (' '); device.DragMap (w [1], int.Parse (d [0]), int.Parse (d [1])); break;
				case "button": device.DialogButton (line.Trim ().Substring (6).Trim ()); break;
				case "back": device.Back (); break;
				case "home": device.Home (); break;
				case "recents": device.Recents (); break;
				case "notification": device.OpenNotification (Extras (line.Trim ().Substring (12))); break;
				case "gps": device.SetFix (double.Parse (w [1], inv), double.Parse (w [2], inv)); break;
				case "network": device.SetNetwork (w [1] == "on"); break;
				case "screen": shown = null; break;
				case "quit": device.Quit (); return 0;
				default: Console.WriteLine ("? commands: tap <id> | type <id> <text> | pick <id> <index> | drag <id> <dx> <dy> | button <text> | back | home | recents | notification <key>=<value> ... | gps <lat> <lng> | network on|off | screen | quit"); break;
				}
			} catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException || e is InvalidCastException || e is InvalidOperationException) {
				Console.WriteLine ("! " + e.Message);
			}
			Print (device, false);
		}
		device.Quit ();
		return 0;
	}

	/// <summary>Prints the screen when it differs from what was last printed.</summary>
	static void Print (Device device, bool final)
	{
		lock (outLock) {
			string screen;
			try { screen = device.Render (); } catch (InvalidOperationException) { return; }
			while (started < device.StartedActivities.Count) Console.WriteLine ("==== started " + device.StartedActivities [started++] + " ====");
			if (screen == shown && !final) return;
			shown = screen;
			Console.WriteLine ("==== screen ====");
			Console.Write (screen);
			Console.WriteLine ("================");
		}
	}
}
