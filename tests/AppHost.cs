using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading.Tasks;
using Android.Host;

namespace Passenger.Tests
{
	/// <summary>
	/// The app on the Android host stand-in against the server stand-in, each start in fresh folders (or the folders of a
	/// previous start) and in its own load context, so the app's static state begins anew as on a real start.
	/// </summary>
	public sealed class AppHost : IAsyncDisposable
	{
		public ServerHost Server { get; private set; }
		public Device Device { get; private set; }
		public Assembly App { get; private set; }
		public string Dir { get; private set; }
		bool mOwnServer;

		public static async Task<AppHost> Start (ServerHost server = null, string dir = null, Action<DeviceSettings> settings = null, Android.Content.Intent intent = null)
		{
			var host = new AppHost { Server = server ?? await ServerHost.Start (), mOwnServer = server == null };
			host.Dir = dir ?? Path.Combine (Path.GetTempPath (), "passenger-" + Guid.NewGuid ().ToString ("N"));
			var s = new DeviceSettings {
				AppDataDir = Path.Combine (host.Dir, "data"), ExternalStorageDir = Path.Combine (host.Dir, "sdcard"),
				PhoneNumber = "3035550100", Carrier = "Verizon", SimSerial = "8901000000000000001", AndroidId = "a1b2c3d4e5f6",
				Latitude = 39.7394, Longitude = -104.9836
			};
			settings?.Invoke (s);
			host.Device = new Device (s);
			host.Device.AppEnded += () => EndTimers (host.App);
			host.App = new AppContext ().LoadFromAssemblyPath (Path.Combine (System.AppContext.BaseDirectory, "Passenger.dll"));
			host.Device.Start (host.App, intent);
			return host;
		}

		/// <summary>The value of a static field or property of an app type, e.g. Get("Passenger.Utils.AppInfo", "CurrentStep").</summary>
		public object Get (string typeName, string member)
		{
			var t = App.GetType (typeName, true);
			const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static;
			return (object)t.GetField (member, all)?.GetValue (null) ?? t.GetProperty (member, all)?.GetValue (null);
		}

		/// <summary>Ends the app's timers as the end of its process would: quitting the device stand-in cannot stop them, and left
		/// running they go on calling the next test's server (PASSENGER_WEB_HOST) and tie up the thread pool.</summary>
		public static void EndTimers (Assembly app)
		{
			var t = app.GetType ("Passenger.Application", true);
			const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
			((System.Timers.Timer)t.GetField ("mPulseTimer", all).GetValue (null))?.Dispose ();
			object a = t.GetField ("MyApplication", all).GetValue (null);
			object map = a == null ? null : t.GetField ("MyMap", all).GetValue (a), request = a == null ? null : t.GetField ("RequestRideView", all).GetValue (a);
			map?.GetType ().GetMethod ("StopTimer").Invoke (map, null);
			request?.GetType ().GetMethod ("StopCountDown").Invoke (request, null);
		}

		/// <summary>How long a step waits for the state it needs: long enough for one or two of the app's 6-s polls on a busy machine.</summary>
		public const int Wait = 60000;

		/// <summary>Waits until the screen shows the text; gives the screen.</summary>
		public string Until (string text) { return Until (Device, text); }

		/// <summary>Waits until the condition holds (checked on the app's UI thread).</summary>
		public void Until (Func<bool> condition, string what = "") { Until (Device, condition, what); }

		public static string Until (Device device, string text)
		{
			string screen = null;
			if (!device.WaitFor (() => (screen = device.Render ()).Contains (text), Wait))
				Xunit.Assert.Fail ("Not shown: " + text + "\n" + screen);
			return screen;
		}

		public static void Until (Device device, Func<bool> condition, string what = "")
		{
			if (!device.WaitFor (condition, Wait))
				Xunit.Assert.Fail ("Not reached: " + what + "\n" + device.Render ());
		}

		public string Screen { get { Device.WaitIdle (); return Device.Render (); } }

		public async ValueTask DisposeAsync ()
		{
			Device.Quit ();
			if (mOwnServer)
				await Server.DisposeAsync ();
		}

		/// <summary>Loads the app and its own libraries anew; the Android stand-in stays shared with the test.</summary>
		sealed class AppContext : AssemblyLoadContext
		{
			protected override Assembly Load (AssemblyName name)
			{
				string path = Path.Combine (System.AppContext.BaseDirectory, name.Name + ".dll");
				return name.Name == "Passenger" || name.Name == "LanvoDex" || name.Name == "GarriNia" || name.Name == "FlurryAndroid" ? LoadFromAssemblyPath (path) : null;
			}
		}
	}
}
