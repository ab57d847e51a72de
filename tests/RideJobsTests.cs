using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Passenger.Tests
{
	/// <summary>Issue [H]: the ride itself (J8), rating (J9), referral (J10), pricing (J11) and feedback (J13).</summary>
	public class RideJobsTests
	{
		/// <summary>A new passenger with a card books a ride at the start fix, as on the device; the request countdown shows.</summary>
		static async Task<AppHost> Booked (bool book = true)
		{
			// Booking while signed out leads to account creation and then to card entry.
			var app = await AppHost.Start ();
			var d = app.Device;
			app.Until ("#editTextEMail");
			d.Type ("editTextEMail", "ann@example.com");
			d.Tap ("imageButtonLogin");
			app.Until ("#btnStart");
			d.Tap ("btnStart");
			app.Until ("Ben Okafor");
			d.Tap ("btnPickUp");
			app.Until ("#btnBookRide");
			d.Tap ("btnBookRide");
			app.Until ("#createAccountTxtName");
			d.Type ("createAccountTxtName", "Ann Lee");
			d.Type ("createAccountTxtPassword", "secret1");
			d.Tap ("logInBtnOk");
			app.Until ("#txtCardNo");
			d.Type ("txtCardHolder", "Ann Lee");
			d.Type ("txtCardNo", "4111111111111111");
			d.Type ("txtCardExpiry", "12/29");
			d.Type ("txtCardCVV", "123");
			d.Tap ("btnOk");
			// The card is shown masked, down to its last four digits.
			app.Until ("***1111\"");
			if (!book)
				return app;
			d.Tap ("btnBookRide");
			app.Until ("Requesting your driver");
			return app;
		}

		static long ReservationNo (AppHost app)
		{
			object r = app.Get ("Passenger.Application", "CurrentReservation");
			return (long)r.GetType ().GetProperty ("ReservationNo").GetValue (r);
		}

		static async Task<string> Server (AppHost app, string service, string request, string body)
		{
			using var http = new HttpClient ();
			var resp = await http.PostAsync (app.Server.Url + "/TalraTix/Services/" + service + "Service.svc/" + request, new StringContent (body, Encoding.UTF8, "application/json"));
			// The body text is returned whatever the status code.
			return await resp.Content.ReadAsStringAsync ();
		}

		/// <summary>What the driver's phone sends to the ride server (reservation no: the app's current one unless given).</summary>
		static Task<string> Driver (AppHost app, string action, long driverID, string more = "", long reservation = 0)
		{
			// more must start with a comma. For example, Driver(app, "Accept", 11) sends
			// {"DriverID":11,"ReservationNo":<current>}.
			return Server (app, "Driver", action, "{\"DriverID\":" + driverID + ",\"ReservationNo\":" + (reservation > 0 ? reservation : ReservationNo (app)) + more + "}");
		}

		/// <summary>The new passenger with a card, on the profile screen.</summary>
		static async Task<AppHost> AtProfile ()
		{
			// The passenger is already signed in here, so btnLogin opens the profile.
			var app = await Booked (false);
			app.Device.Tap ("btnCancel");
			app.Until ("Request a Ride");
			app.Device.Tap ("btnLogin");
			app.Until ("#profile_list");
			return app;
		}

		static string Started (AppHost app)
		{
			var i = app.Device.StartedActivities;
			// The intent of the last started activity, or "" when there is none.
			return i.Count == 0 ? "" : i [i.Count - 1].ToString ();
		}

		[Fact]
		public async Task J8_TheRideGoesFromDriverEnRouteToCompleteOnTheMap ()
		{
			await using (var app = await Booked ()) {
				await Driver (app, "Accept", 11);
				app.Until ("#lblDriverStatus \"Driver en route\"");
				app.Until ("#lblDriverName \"Ana Ruiz\"");
				app.Until ("pin 39.742000,-104.991500 \"Current Location\"");
				app.Until ("#imgMilesNum2 @drawable/miles_");
				await Driver (app, "Move", 11, ",\"Latitude\":39.7400,\"Longitude\":-104.9850");
				app.Until ("pin 39.740000,-104.985000 \"Current Location\"");
				app.Device.PickItem ("MyMapView", 0);	// the pick-up pin: its balloon stands at the pin
				// The balloon is anchored at the pick-up pin's coordinates.
				Assert.Equal ("39.739400,-104.983600", ((Android.GoogleMaps.MapView.LayoutParams)app.Device.Find ("BalloonOverlayView`1").LayoutParameters).Point.ToString ());

				await Driver (app, "Arrive", 11);
				app.Until ("Your ride is here!");
				app.Device.Tap ("btnCallDriver");
				// A tracked driver is reached through the app's own action; an untracked one
				// (below) is called directly.
				Assert.Equal ("Intent { act=DriverContact.action dat=tel:(303) 555-0111 }", Started (app));
				app.Device.Tap ("btnGo");
				app.Until ("#lblDriverStatus \"Ride in progress\"");
				// The pick-up pin is gone.
				Assert.DoesNotContain ("pin 39.739400,-104.983600", app.Screen);	// the pick-up pin is gone

				await Driver (app, "Charge", 11);
				app.Until ("#lblDriverStatus \"Charging your card\"");
				// Cancel is no longer offered once the card is being charged.
				Assert.DoesNotContain ("#btnCancel", app.Screen);
				await Driver (app, "Complete", 11, ",\"Fare\":18.40");
				app.Until ("Rate Your Ride");
			}
		}

		[Fact]
		public async Task J8_CancelRideFromTheMap_NoKeepsTheRide_YesEndsIt ()
		{
			await using (var app = await Booked ()) {
				await Driver (app, "Accept", 12);
				app.Until ("Driver en route");
				long no = ReservationNo (app);
				app.Device.Tap ("btnCancel");
				app.Until ("Are you sure you want to cancel your ride?");
				app.Device.Tap ("btnNo");
				// No closes the question and leaves the buttons enabled.
				Assert.DoesNotContain ("(disabled)", app.Screen);
				app.Device.Tap ("btnCancel");
				app.Device.Tap ("btnYes");
				app.Until ("Request a Ride");
				// After Yes, the server holds no open reservation under that number.
				Assert.Contains ("open reservation was not found", await Driver (app, "Arrive", 12, "", no));
			}
		}

		[Fact]
		public async Task J8_DriverCancelled_TheRiderRatesAndStartsAgain ()
		{
			await using (var app = await Booked ()) {
				await Driver (app, "Accept", 12);
				app.Until ("Driver en route");
				await Driver (app, "Cancel", 12);
				app.Until ("Your driver has cancelled.");
				app.Device.Tap ("btnDislike");
				app.Until ("Your rating has been submitted.");
				app.Device.Tap ("imgRatingContinueButton");
				app.Until ("Request a Ride");
			}
		}

		[Fact]
		public async Task J8_AnUntrackedDriverShowsMapNoTracking_RatedWithoutFareLines ()
		{
			await using (var app = await Booked ()) {
				await Driver (app, "Accept", 15);
				app.Until ("this driver is not tracked");
				app.Until ("#lblDriverName \"Eli Moss\"");
				app.Device.Tap ("btnCallDriver");
				Assert.Equal ("Intent { act=android.intent.action.CALL dat=tel:(303) 555-0115 }", Started (app));
				app.Device.Tap ("btnCancel");
				app.Device.Tap ("btnNo");
				Assert.DoesNotContain ("(disabled)", app.Screen);
				app.Device.Tap ("btnRateDriver");
				app.Until ("How was your ride with Eli Moss?");
				// A ride with an untracked driver has no fare lines.
				Assert.DoesNotContain ("Fare:", app.Screen);
			}
		}

		[Fact]
		public async Task J9_RateTheRide_FareLinesLikeAndNote_ThenBackToTheStart ()
		{
			await using (var app = await Booked ()) {
				await Driver (app, "Accept", 11);
				app.Until ("Driver en route");
				await Driver (app, "Complete", 11, ",\"Fare\":18.40");
				app.Until ("How was your ride with Ana Ruiz?");
				// Until returns the screen once the text is there. Worked: 18.40 × 20% = 3.68,
				// plus 1.00 gives 4.68, and 18.40 + 4.68 = 23.08.
				var screen = app.Until ("Total:\"\n    TextView #lblDescription");
				// fare, then 20% tip plus the $1 fee of the band, then the total
				foreach (var line in new[] { "Fare:\"\n    TextView #lblDescription \"$18.40", "Service and Tip Fee:\"\n    TextView #lblDescription \"$4.68", "Total:\"\n    TextView #lblDescription \"$23.08" })
					Assert.Contains (line, screen);
				// Without a promo code there is no promotion line.
				Assert.DoesNotContain ("Promotion:", screen);
				app.Device.Type ("txtNote", "Smooth ride");
				app.Device.Tap ("btnLike");
				app.Until ("Thank you! Your rating has been submitted.");
				app.Device.Tap ("imgRatingContinueButton");
				app.Until ("Request a Ride");
				// The like reaches the server's count for the driver.
				Assert.Contains ("\"LikesCount\":49", await Server (app, "GPS", "GetNearByDrivers", "{\"Latitude\":39.7394,\"Longitude\":-104.9836}"));
			}
		}

		[Fact]
		public async Task J10_ReferADriver_TenDigitsOnly ()
		{
			await using (var app = await AtProfile ()) {
				app.Device.PickItem ("profile_list", 9);
				app.Device.Type ("txtDriverCell", "303555");
				app.Device.Tap ("btnReferDriver");
				// Six digits are refused; ten are taken.
				app.Until ("Please enter a valid 10 digit mobile number");
				app.Device.DialogButton ("Ok");
				app.Device.Type ("txtDriverCell", "7205550199");
				app.Device.Tap ("btnReferDriver");
				app.Until ("Your invitation was sent to 7205550199.");
				app.Until ("#profile_list");
			}
		}

		[Fact]
		public async Task J11_PricingInfoListsTheAccountsPrices_CallFleetDials ()
		{
			await using (var app = await AtProfile ()) {
				app.Device.PickItem ("profile_list", 6);
				app.Until ("Pricing Info");
				Assert.Contains ("#LbAccountpricingList \"Each added mile\"\n    TextView #LbItempricingList \"$2.25\"", app.Screen);
				app.Device.Tap ("btnCallFleet");
				// The fleet number is dialled as plain digits.
				Assert.Equal ("Intent { act=android.intent.action.DIAL dat=tel:3035550100 }", Started (app));
				app.Device.Tap ("btnBack");
				app.Until ("#profile_list");
			}
		}

		[Fact]
		public async Task J13_SupportFeedbackIsSentOnlyWithText ()
		{
			await using (var app = await AtProfile ()) {
				Func<bool> sent = () => JavaSide.JavaVm.Calls.Exists (c => c.Contains ("PassengerFeedback"));
				// Calls is shared, and clearing it lets only this test's calls count.
				JavaSide.JavaVm.Calls.Clear ();
				app.Device.PickItem ("profile_list", 5);
				app.Until ("Leave any other feedback here.");
				app.Device.Tap ("NotesOkImageButton");
				app.Until ("#profile_list");
				// Without text, nothing is sent.
				Assert.False (sent ());
				app.Device.PickItem ("profile_list", 5);
				app.Device.Type ("NotesTextEditView", "Please add a child seat option.");
				app.Device.Tap ("NotesOkImageButton");
				app.Until (sent, "feedback sent");
				// the server's answer: no problem shown
				app.Until (() => app.Server.Asked ("SendFeedback") == 1, "the server answered");
				Assert.DoesNotContain ("There was a problem", app.Screen);
			}
		}

		/// <summary>A ride alert, as the poll hands it to the app; true when the app knows the code.</summary>
		static bool Alert (AppHost app, int code)
		{
			var t = app.App.GetType ("Passenger.Utils.PushMessageController", true);
			var pmc = Activator.CreateInstance (t);
			var p = t.GetProperty ("AlertCode");
			// AlertCode is set from the int through the property's own enum type.
			p.SetValue (pmc, Enum.ToObject (p.PropertyType, code));
			bool known = false;
			// ProcessAlert runs on the UI thread. Post returns at once, so WaitIdle is needed
			// before known is read.
			app.Device.Ui.Post (() => known = (bool)t.GetMethod ("ProcessAlert").Invoke (pmc, null));
			app.Device.WaitIdle ();
			return known;
		}

		[Fact]
		public async Task J8_RideCompleteWhileTheServerHasNoFare_ShowsTheRating ()
		{
			await using (var app = await Booked ()) {
				await Driver (app, "Accept", 11);
				app.Until ("Driver en route");
				// No Complete with a fare was sent, yet the rating screen still follows.
				Alert (app, 50);
				app.Until ("Rate Your Ride");
			}
		}

		[Fact]
		public async Task AlertCodeToStep ()
		{
			await using (var app = await AppHost.Start ()) {
				app.Until ("#editTextEMail");
				app.Device.Type ("editTextEMail", "ann@example.com");
				app.Device.Tap ("imageButtonLogin");
				app.Until ("#btnStart");
				app.Device.Tap ("btnStart");
				app.Until ("Ben Okafor");
				// An unknown code returns false.
				Assert.False (Alert (app, -1));
				foreach (var (code, step, shown) in new[] { (5, "NoCarsAvail", "#btnNear"), (30, "SelectDriverMap", "Request a Ride"), (100, "RequestRide", "Requesting your driver") }) {
					Assert.True (Alert (app, code));
					app.Until (shown);
					Assert.Equal (step, app.Get ("Passenger.Utils.AppInfo", "CurrentStep").ToString ());
				}
			}
		}

		[Fact]
		public async Task FareLinesShowAPromotionOnlyWhenTheRideWasDiscounted ()
		{
			await using (var app = await Booked (false)) {
				app.Device.PickItem ("lvDetails", 7);
				// Upper case is accepted here, and lower case in BookingJobsTests.
				app.Device.Type ("txtPromo", "WELCOME5");
				app.Device.DialogButton ("tcBookRideApply");
				app.Until ("tcBookRidePromoApplied");
				app.Device.Tap ("btnBookRide");
				app.Until ("Requesting your driver");
				await Driver (app, "Accept", 11);
				app.Until ("Driver en route");
				await Driver (app, "Complete", 11, ",\"Fare\":30");
				app.Until ("Rate Your Ride");
				// Worked: 30 × 20% = 6.00, plus 2.00 gives 8.00, and 30.00 + 8.00 − 5.00 = 33.00.
				var screen = app.Until ("Total:\"\n    TextView #lblDescription");
				// 20% tip plus the $2 fee of the band over $25, less the $5 promotion
				foreach (var line in new[] { "Fare:\"\n    TextView #lblDescription \"$30.00", "Service and Tip Fee:\"\n    TextView #lblDescription \"$8.00", "Promotion:\"\n    TextView #lblDescription \"$5.00", "Total:\"\n    TextView #lblDescription \"$33.00" })
					Assert.Contains (line, screen);
			}
		}
	}
}
