using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Widget;
using Xunit;

namespace Passenger.Tests
{
	/// <summary>Issue [E]: start and first run (J1), network notice (J16), tour (J12), admin menu (J14), national map (J15), analytics (J17).</summary>
	public class StartJobsTests
	{
		/// <summary>The first run as a new passenger (with a referral code if given), through the tour to the home map with its drivers.</summary>
		static async Task<AppHost> Home (string referral = null, ServerHost server = null, bool fix = true, string dir = null)
		{
			// Without a fix, both coordinates are cleared before the device starts.
			var app = await AppHost.Start (server, dir, s => { if (!fix) s.Latitude = s.Longitude = null; });
			app.Until ("#editTextEMail");
			app.Device.Type ("editTextEMail", "ana@example.org");
			if (referral != null)
				app.Device.Type ("editTextReferralCode", referral);
			app.Device.Tap ("imageButtonLogin");
			app.Until ("#btnStart");
			app.Device.Tap ("btnStart");
			// With a fix, this waits for a driver's name on the map. Without one, there are no
			// drivers, so it waits for the pickup button.
			app.Until (fix ? "\"Ben Okafor\"" : "#btnPickUp");
			return app;
		}

		/// <summary>The new passenger makes an account with a card and opens the profile menu.</summary>
		static async Task<AppHost> AtProfile ()
		{
			var app = await Home ();
			var d = app.Device;
			d.Tap ("btnLogin");
			app.Until ("#createAccountTxtName");
			d.Type ("createAccountTxtName", "Ana Lopez");
			d.Type ("createAccountTxtPassword", "secret12");
			d.Tap ("logInBtnOk");
			app.Until ("#txtCardNo");
			d.Type ("txtCardHolder", "Ana Lopez");
			d.Type ("txtCardNo", "4111111111111111");
			d.Type ("txtCardExpiry", "12/29");
			d.Type ("txtCardCVV", "123");
			d.Tap ("btnOk");
			app.Until ("Request a Ride");
			d.Tap ("btnLogin");
			app.Until ("#profile_list");
			return app;
		}

		/// <summary>
		/// Values are read by reflection from the app assembly, so a renamed property fails with an
		/// exception rather than a false result.
		/// </summary>
		static object Prop (object o, string name) { return o.GetType ().GetProperty (name).GetValue (o); }

		[Fact]
		public async Task FirstRunAsksForPhoneAndEMailShowsTheHomeMapAndTheNextStartLogsInWithoutAsking ()
		{
			await using var server = await ServerHost.Start ();
			string dir;
			await using (var app = await Home (server: server)) {
				dir = app.Dir;
				string s = app.Until ("Button #btnAddress \"619 E Colfax Ave");
				Assert.Contains ("[2] pin 39.751000,-105.000200 \"Carla Nguyen\"", s);
				Assert.Contains ("#imgClosestMinsNum2 @drawable/pin_num_3", s);
				Assert.Contains ("my location 39.739400,-104.983600", s);
			}
			await using (var again = await AppHost.Start (server, dir)) {
				again.Until ("\"Ben Okafor\"");
				Assert.DoesNotContain ("editTextPhone", again.Screen);
				Assert.Equal ("ana@example.org", Prop (again.Get ("Passenger.Application", "CurrentFileInfo"), "EMail"));
			}
		}

		[Theory]
		[InlineData ("", "ana@example.org", "editTextPhone", "Please enter your cell phone number.")]
		[InlineData ("303555", "ana@example.org", "editTextPhone", "Please enter a valid 10 digit cell phone number.")]
		[InlineData ("1303555010", "ana@example.org", "editTextPhone", "Please enter a valid 10 digit cell phone number.")]
		[InlineData ("3335550100", "ana@example.org", "editTextPhone", "Please enter a valid 10 digit cell phone number.")]
		[InlineData ("3035550100", "", "editTextEMail", "Please enter your e-mail address.")]
		public async Task NewPassengerRejectsAMissingOrInvalidPhoneOrEMail (string phone, string email, string field, string error)
		{
			await using var app = await AppHost.Start ();
			app.Until ("#editTextPhone");
			app.Device.Type ("editTextPhone", phone);
			app.Device.Type ("editTextEMail", email);
			app.Device.Tap ("imageButtonLogin");
			// A space follows the field id so that a longer id starting with the same text cannot
			// match. The error must end that field's line.
			Assert.EndsWith ("error \"" + error + "\"", app.Screen.Split ('\n').First (l => l.Contains ("#" + field + " ")).TrimEnd ());
			// A rejected entry must not write the device file.
			Assert.False (File.Exists (Path.Combine (app.Dir, "sdcard", "ST001LargeminiCellTest.dat")));
		}

		[Fact]
		public async Task HomeMapRecentresOnTheFixAndLooksUpTheAddressWhereTheMapStops ()
		{
			await using var app = await Home ();
			// Dragging the map north-west stops it near Larimer St.
			app.Device.DragMap ("MyMapView", 6130, 2836);
			app.Until ("\"1417 Larimer St");
			Assert.Contains ("my location 39.739400,-104.983600", app.Screen);
			app.Device.SetFix (39.7365, -104.9847);
			app.Device.Tap ("btnCurrentLoc");
			app.Until ("centre 39.736500,-104.984700");
			app.Until ("my location 39.736500,-104.984700");
		}

		[Fact]
		public async Task PastTheGoogleQuotaTheHomeMapTakesItsAddressFromBing ()
		{
			await using var server = await ServerHost.Start ("--GoogleQuota", "0");
			await using var app = await Home (server: server);
			app.Until ("Button #btnAddress \"619 E Colfax Ave");
		}

		[Fact]
		public async Task WithoutAFixTheHomeMapShowsTheWholeCountryAndAsksForGps ()
		{
			await using var app = await Home (fix: false);
			app.Until ("GPS Location Unavailable");
			Assert.Contains ("centre 39.584051,-97.989532 zoom 5", app.Screen);
			Assert.Contains ("#lblNoDrivers \"No drivers nearby\"", app.Screen);
			// The alert closed with back, the next tap on the location button alerts again.
			app.Device.Back ();
			// Back must close the alert without showing it again until the location button is
			// tapped.
			Assert.DoesNotContain ("GPS Location Unavailable", app.Screen);
			app.Device.Tap ("btnCurrentLoc");
			app.Until ("GPS Location Unavailable");
		}

		[Theory]
		[InlineData (false)]
		[InlineData (true)]
		public async Task AReferralCodeOfANearbyDriverOffersThatDriver (bool unreadableDeviceFile)
		{
			// A device file that can't be read is a first run again.
			string dir = Path.Combine (Path.GetTempPath (), "passenger-" + Guid.NewGuid ().ToString ("N"));
			// The unreadable file is written before AppHost.Start so that the app meets it on its
			// first read.
			if (unreadableDeviceFile) {
				Directory.CreateDirectory (Path.Combine (dir, "sdcard"));
				File.WriteAllText (Path.Combine (dir, "sdcard", "ST001LargeminiCellTest.dat"), "not encrypted");
			}
			await using var app = await Home ("3035550111", dir: dir);
			app.Until ("Would you like Ana Ruiz to be your driver?");
			app.Device.Tap ("btnYes");
			Assert.DoesNotContain ("lblVIPDriver", app.Screen);
			Assert.Equal (11L, Prop (app.Get ("Passenger.Application", "CurrentReservation"), "DriverID"));
		}

		[Fact]
		public async Task LosingTheNetworkShowsTheNoticeAndItsReturnRemovesIt ()
		{
			await using var app = await Home ();
			app.Device.SetNetwork (false);
			Assert.Contains ("No network connection", app.Screen);
			app.Device.SetNetwork (true);
			app.Until ("\"Ben Okafor\"");
			Assert.DoesNotContain ("No network connection", app.Screen);
		}

		[Fact]
		public async Task TheTourFromTheProfileMenuShowsItsCardsAndStartGoesBack ()
		{
			await using var app = await AtProfile ();
			app.Device.PickItem ("profile_list", 7);
			app.Until ("#lblTitleBar \"Tour\"");
			Assert.Contains ("@drawable/pic_tour_6", app.Screen);
			app.Device.Tap ("btnStart");
			app.Until ("#profile_list");
			Assert.Equal (true, Prop (app.Get ("Passenger.Application", "CurrentFileInfo"), "TourDisplayed"));
		}

		[Fact]
		public async Task NationalDriverMapLoadsItsPageAndBackReturns ()
		{
			await using var app = await AtProfile ();
			app.Device.PickItem ("profile_list", 8);
			Assert.Contains ("WebView #SplashWebView <https://www.rideapp.example/NationalNetwork.html>", app.Screen);
			app.Device.Back ();
			app.Until ("#profile_list");
		}

		static void AdminCode (AppHost app, string code)
		{
			// Seven taps on the header open the code entry.
			for (int i = 0; i < 7; i++)
				app.Device.Tap ("header_title");
			app.Device.Type ("EditText", code);
			app.Device.DialogButton ("Ok");
		}

		[Fact]
		public async Task AdminMenuSwitchesLoggingRatesTheAppAndRunsAsTest ()
		{
			await using var app = await AtProfile ();
			var d = app.Device;
			AdminCode (app, "1111");
			app.Until ("The code you entered was not recognized.");
			d.Tap ("btnBack");
			d.Tap ("btnLogin");
			app.Until ("#profile_list");
			AdminCode (app, "2468");
			app.Until ("\"Admin Menu\"");
			d.PickItem ("profile_list", 10);
			app.Until ("GridView #gridMenuButtons");

			d.DialogButton ("Enable Logging");
			Assert.Contains ("[toast] Logging has been enabled", app.Screen);
			Assert.Contains ("Button \"Disable Logging\"", app.Screen);

			d.DialogButton ("Rate App");
			app.Until ("[dialog Rate Town Cab Co]");
			d.DialogButton ("No, thanks");
			Assert.DoesNotContain ("[dialog Rate", app.Screen);
			// "No, thanks" must save dontshowagain in the rater's preferences file.
			Assert.Contains ("\"dontshowagain\":true", File.ReadAllText (Path.Combine (app.Dir, "data", "shared_prefs", "apprater.json")));
			d.DialogButton ("Rate App");
			d.DialogButton ("Remind me later");
			// "Remind me later" resets the launch count to 0.
			Assert.Contains ("\"launch_count\":0", File.ReadAllText (Path.Combine (app.Dir, "data", "shared_prefs", "apprater.json")));
			d.DialogButton ("Rate App");
			d.DialogButton ("Rate Town Cab Co");
			Assert.StartsWith ("market://details?id=", d.StartedActivities.Last ().Data.ToString ());

			d.DialogButton ("Run As Test");
			d.DialogButton ("Ok");
			// Run As Test ends the app. It starts again on the same server and folders to show
			// that test mode and logging were saved.
			Assert.True (d.Ended);
			await using (var again = await AppHost.Start (app.Server, app.Dir)) {
				again.Until ("TEST\"");
				var url = again.App.GetType ("Passenger.Utils.AppInfo").GetMethod ("TeldaTiaWebServiceURL", new [] { typeof (string) }).Invoke (null, new object [] { "Device" });
				Assert.Contains ("/TalraTixTest/", (string)url);
				// Logging stays on: the start writes its steps to the log file on the external storage.
				Assert.Contains (" - InitDevice ", File.ReadAllText (Path.Combine (app.Dir, "sdcard", "ST001Passenger.log")));
			}
		}

		[Fact]
		public async Task AnalyticsAndCrashReportsReachTheirStandInsWithTheAppsValues ()
		{
			// JavaVm.Calls is shared and keeps growing across tests. Only calls made after this
			// count are checked, and reads are done under its lock.
			int calls = JavaSide.JavaVm.Calls.Count;
			await using var app = await AtProfile ();
			var bugSense = BugSense.Xamarin.BugSenseHandler.Instance;
			long deviceID = (long)Prop (app.Get ("Passenger.Utils.AppInfo", "MyDevice"), "DeviceID");
			object passengerID = Prop (app.Get ("Passenger.Application", "MyProfile"), "PassengerID");
			string[] seen;
			lock (JavaSide.JavaVm.Calls) seen = JavaSide.JavaVm.Calls.Skip (calls).ToArray ();
			Assert.EndsWith (", YOUR_FLURRY_API_KEY)", seen.First (c => c.StartsWith ("FlurryAgent.onStartSession(")));
			Assert.Contains ("FlurryAgent.setUserId(" + deviceID + ")", seen);
			Assert.Equal (deviceID.ToString (), bugSense.UserIdentifier);
			// The signed-in passenger: Garrinia's user and e-mail, BugSense's extra data.
			Assert.Contains ("Garrinia.changeUser(" + passengerID + ")", seen);
			Assert.Contains ("GarriniaUser.setEmail(ana@example.org)", seen);
			Assert.Contains (bugSense.CrashExtraData, x => x.Key == "passengerid" && x.Value == passengerID.ToString ());
			// LogEvent: a breadcrumb and event for BugSense, an event each for Flurry and Garrinia.
			Assert.Contains ("Choose Driver Page", bugSense.BreadCrumbs);
			Assert.Contains ("Choose Driver Page", bugSense.Events);
			Assert.Contains ("FlurryAgent.logEvent(Choose Driver Page)", seen);
			Assert.Contains ("Garrinia.logCustomEvent(Choose Driver Page)", seen);
			// SendToFlurryError: the geocoder's "service not available" before a passenger exists.
			Assert.Contains (bugSense.Exceptions, e => e is Java.IO.IOException);
			Assert.Contains ("ErrorMessage", bugSense.CrashExtraData.Select (x => x.Key));
			Assert.Contains (seen, c => c.StartsWith ("FlurryAgent.onError(PhoneNo, Service not Available"));
			app.Device.Quit ();
			lock (JavaSide.JavaVm.Calls) seen = JavaSide.JavaVm.Calls.Skip (calls).ToArray ();
			Assert.Contains (seen, c => c.StartsWith ("FlurryAgent.onEndSession("));
			Assert.Contains (seen, c => c.StartsWith ("Garrinia.closeSession("));
		}

		/// <summary>Issue [J]: a Garrinia push whose body is a single space, tapped with the app in the background or not running, is a ride offer.</summary>
		[Fact]
		public async Task ANotificationOfARideOfferBringsTheAppBackWithTheOfferOnce ()
		{
			int calls = JavaSide.JavaVm.Calls.Count;
			// This builds the notification extras. The fallback text is what the offer dialog
			// shows.
			System.Collections.Generic.Dictionary<string, string> Push (string body, string link) => new () {
				{ "garrinia_notification_body", body }, { "garrinia_notification_opened_scheme", link }, { "garrinia_notification_opened_fallback_default_app", "Ben is 3 minutes away" } };
			await using var server = await ServerHost.Start ();
			string dir;
			await using (var app = await Home (server: server)) {
				var d = app.Device;
				dir = app.Dir;
				d.Home ();
				// A body of a single space marks a ride offer. Opening it from the background must
				// show the offer dialog and log the opened link.
				d.OpenNotification (Push (" ", "ride://offer/7"));
				app.Until ("[dialog Town Cab Co would like to offer you a ride!]\n  TextView \"Ben is 3 minutes away\"");
				lock (JavaSide.JavaVm.Calls) Assert.Contains ("Garrinia.logPushNotificationOpened(ride://offer/7)", JavaSide.JavaVm.Calls.Skip (calls));
				d.DialogButton ("Ok");
				d.Home ();
				// Coming back through recents must not show the offer a second time.
				d.Recents ();
				Assert.DoesNotContain ("[dialog", app.Until ("\"Ben Okafor\""));
				d.Home ();
				// A body with text is not an offer. It shows no dialog and its link is not logged.
				d.OpenNotification (Push ("Ride offer", "ride://offer/8"));
				Assert.DoesNotContain ("[dialog", app.Until ("\"Ben Okafor\""));
				lock (JavaSide.JavaVm.Calls) Assert.DoesNotContain ("Garrinia.logPushNotificationOpened(ride://offer/8)", JavaSide.JavaVm.Calls.Skip (calls));
			}
			// The notification starts the app: the offer waits for the account it names.
			await using (var again = await AppHost.Start (server, dir, intent: Android.Host.Device.Notification (Push (" ", "ride://offer/9"))))
				again.Until ("[dialog Town Cab Co would like to offer you a ride!]");
		}
	}
}
