using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using LanvoDex.GPS;
using TalraTix;
using Xunit;

namespace Passenger.Tests
{
	/// <summary>J5 addresses, J6 choosing a driver, J7 confirming and booking; then the rules they rest on.</summary>
	public class BookingJobsTests
	{
		/// <summary>
		/// Used both for the account created on the server and for the sign-in form.
		/// </summary>
		const string Phone = "3035550100", Password = "secret12";

		#region Helpers

		/// <summary>A first run up to the home map (e-mail, optional referral code, tour).</summary>
		static async Task<AppHost> StartOnMap (ServerHost server = null, string referral = null)
		{
			var app = await AppHost.Start (server);
			app.Until ("#editTextEMail");
			app.Device.Type ("editTextEMail", "ana@example.org");
			if (referral != null)
				app.Device.Type ("editTextReferralCode", referral);
			app.Device.Tap ("imageButtonLogin");
			app.Until ("#btnStart");
			app.Device.Tap ("btnStart");
			app.Until ("pin 39.751000,-105.000200 \"Carla Nguyen\"");
			return app;
		}

		static object Reservation (AppHost app) { return app.Get ("Passenger.Application", "CurrentReservation"); }

		/// <summary>
		/// Follows a dotted property path by reflection. A missing property, or a null along the
		/// way, throws NullReferenceException.
		/// </summary>
		static object P (object o, string path)
		{
			foreach (string name in path.Split ('.'))
				o = o.GetType ().GetProperty (name).GetValue (o);
			return o;
		}

		/// <summary>
		/// The answer must be a JSON object, or AsObject throws.
		/// </summary>
		static async Task<JsonObject> Post (ServerHost server, string svc, string req, object body)
		{
			using var http = new HttpClient ();
			var resp = await http.PostAsync ($"{server.Url}/TalraTix/Services/{svc}Service.svc/{req}",
				new StringContent (System.Text.Json.JsonSerializer.Serialize (body), Encoding.UTF8, "application/json"));
			return JsonNode.Parse (await resp.Content.ReadAsStringAsync ()).AsObject ();
		}

		static Task<JsonObject> NewPassenger (ServerHost server, bool withCard)
		{
			// Without a card the list is empty, so a later booking asks for one.
			var cards = withCard ? new[] { new { CardNumber = "4111111111111111", CardHolder = "Ana Rider", CardExpMonth = "12", CardExpYear = "29", CVV = "123" } } : new object[0];
			return Post (server, "Passenger", "CreateAccount", new { Name = "Ana Rider", LoginPhone = Phone, Password, Email = "ana@example.org", CardList = cards });
		}

		/// <summary>From the confirm screen: book, sign in on the login screen it leads to, back on the confirm screen.</summary>
		static void SignInFromConfirm (AppHost app)
		{
			app.Device.Tap ("btnBookRide");
			app.Until ("#btnSignIn");
			app.Device.Tap ("btnSignIn");
			app.Device.Type ("signInTxtCell", Phone);
			app.Device.Type ("signInTxtPassword", Password);
			app.Device.Tap ("logInBtnOk");
			app.Until ("\"Confirm Ride\"");
		}

		#endregion

		[Fact]
		public async Task AddressSearchSetsThePickUpAndDropOffFromThePlaceChosen ()
		{
			await using var app = await StartOnMap ();
			app.Device.Tap ("btnSearch");
			app.Until ("#placeTextView \"619 E Colfax Ave, Denver\"");	// the current address, before typing
			app.Device.Tap ("btnBack");
			app.Until ("Button #btnPickUp");

			app.Device.Tap ("btnSearch");
			app.Device.Type ("txtSearch", "Larimer");
			app.Until ("#placeTextView \"1417 Larimer St, Denver\"");
			app.Device.PickItem ("lvSearch", 0);
			app.Until ("#txtDetail \"1417 Larimer St\"");
			Assert.Equal (39.747017m, P (Reservation (app), "PickUpAddress.Latitude"));

			// Row 3 opens the search again, this time for the drop-off.
			app.Device.PickItem ("lvDetails", 3);
			Assert.Contains ("hint \"ED ", app.Screen);
			// Typed faster than the lookups answer: the list holds the last text's places only, each once.
			var search = (Android.Widget.EditText)app.Device.Find ("txtSearch");
			// All the texts are set in one UI-thread call, so each lookup starts before any of
			// them answers.
			app.Device.Ui.Invoke (() => { foreach (string t in new[] { "w", "wa", "waz", "waze", "wazee" }) search.Text = t; });
			app.Until ("\"763 Wazee St, Denver\"");
			Assert.Equal (2, System.Text.RegularExpressions.Regex.Matches (app.Screen, "#placeTextView").Count);	// 763 and 935 Wazee St
			app.Device.PickItem ("lvSearch", 0);
			app.Until ("#txtDetail \"763 Wazee St\"");
			Assert.Equal (-104.999407m, P (Reservation (app), "DropOffAddress.Longitude"));
			// Choosing the drop-off leaves the pick-up as it was.
			Assert.Equal ("1417 Larimer St", P (Reservation (app), "PickUpAddress.Street"));
		}

		[Fact]
		public async Task DriverIsChosenFromTheVipOfferAPinTheCardsAndAgainFromTheConfirmation ()
		{
			await using var app = await StartOnMap (referral: "303-555-0112");
			app.Until ("#lblSelectDriver \"Would you like Ben Okafor to be your driver?\"");
			app.Device.Tap ("btnNo");	// (yes is in StartJobsTests)
			Assert.DoesNotContain ("#btnYes", app.Screen);
			// Declining leaves no driver chosen (0) but keeps the offered driver as the last VIP.
			Assert.Equal (0L, P (Reservation (app), "DriverID"));
			Assert.Equal (12L, P (app.Get ("Passenger.Forms.SelectDriverMap", "MyLastDriverVIP"), "DriverID"));

			app.Device.PickItem ("MyMapView", 2);	// Carla's pin: her card first, then the rest by minutes away
			app.Until ("#redDigitRight");
			Assert.DoesNotContain ("#imageViewNoAvailability", app.Screen);
			string screen = app.Screen;
			int carla = screen.IndexOf ("\"Carla Nguyen\""), ben = screen.IndexOf ("\"Ben Okafor\""), ana = screen.IndexOf ("\"Ana Ruiz\"");
			Assert.True (carla < ben && ben < ana, screen);
			Assert.Contains ("#baseRateText \"Base rate $5.00, $2.75 per mile\"", screen);
			Assert.Contains ("#textView14 \"100% of passengers like this driver\"", screen);
			Assert.Contains ("#likesText \"12 likes\"", screen);
			// The minutes come from the same calculation the app uses, as two digits. For example,
			// 7 minutes gives "07", shown as pin_num_0 and pin_num_7.
			string mins = MapHelper.DrivingDistance (new Coordinate (39.7394m, -104.9836m), new Coordinate (39.751m, -105.0002m)).TravelTime.ToString ("00");
			app.Until ($"#redDigitLeft @drawable/pin_num_{mins[0]}");	// Carla's card is the first
			screen = app.Screen;
			// Only the 40 characters after the first right digit are checked, which keeps the
			// check on the first card.
			Assert.Contains ($"#redDigitRight @drawable/pin_num_{mins[1]}", screen.Substring (screen.IndexOf ("#redDigitRight"), 40));

			app.Device.PickItem ("gallery1", 0);
			app.Device.Tap ("cardButton");
			app.Until ("\"Confirm Ride\"");
			// The first card in the gallery is the driver whose pin was picked.
			Assert.Equal (13L, P (Reservation (app), "DriverID"));

			app.Device.PickItem ("lvDetails", 1);	// change the driver
			// Changing the driver reopens the gallery with its first card selected.
			app.Until ("Gallery #gallery1\n  [0] (selected)");
			app.Device.PickItem ("gallery1", 1);
			app.Device.Tap ("cardButton");
			app.Until ("\"Confirm Ride\"");
			Assert.Equal (11L, P (Reservation (app), "DriverID"));
		}

		[Fact]
		public async Task RideIsConfirmedWithNotesTipAndPromoBookedCancelledAndNoCarsShown ()
		{
			await using var server = await ServerHost.Start ();
			await NewPassenger (server, true);
			await using var app = await StartOnMap (server);
			app.Device.Tap ("btnPickUp");
			app.Until ("\"Confirm Ride\"");

			// lvDetails rows are picked by position: 6 is notes, 5 is tip and 7 is promo.
			// Reordering the rows breaks these steps.
			app.Device.PickItem ("lvDetails", 6);
			app.Device.Type ("NotesTextEditView", "Gate code 42");
			app.Device.Tap ("NotesOkImageButton");
			app.Until ("#txtDetail \"Gate code 42\"");

			app.Device.PickItem ("lvDetails", 5);
			app.Device.PickItem ("seekBarTip", 15);
			Assert.Contains ("#lblTipAmount \"25%\"", app.Screen);
			app.Device.Tap ("btnSelect");

			app.Device.PickItem ("lvDetails", 7);
			app.Device.Type ("txtPromo", "welcome5");
			app.Device.DialogButton ("tcBookRideApply");
			app.Until ("#txtDetail \"tcBookRidePromoApplied\"");

			SignInFromConfirm (app);
			app.Until ("#txtDetail \"4***********1111\"");
			app.Device.Tap ("btnBookRide");
			app.Until ("ImageView #imgNum2 @drawable/pin_num_2");	// the count goes up each second
			object res = Reservation (app);
			// The coupon is 5.00, and the status is NEW before any driver answers.
			Assert.Equal ((25, "Gate code 42", 5.00m, "NEW"), ((int)P (res, "ServiceTip"), (string)P (res, "Notes"), (decimal)P (res, "CouponAmount"), (string)P (res, "Status")));

			app.Device.Tap ("btnCancel");
			app.Until ("Button #btnPickUp");
			// Cancelling stops the countdown.
			Assert.DoesNotContain ("#imgNum1", app.Screen);
			string token = (string)P (app.Get ("Passenger.Application", "MyProfile"), "PassengerToken");
			// The cancelled request is gone on the server as well.
			Assert.Empty ((await Post (server, "Passenger", "GetReservations/" + token, new { }))["ReservationList"].AsArray ());

			app.Device.Tap ("btnPickUp");
			app.Until ("\"Confirm Ride\"");
			app.Device.Tap ("btnBookRide");
			app.Until ("#imgNum1");
			var declined = await Post (server, "Driver", "Decline", new { DriverID = 12, ReservationNo = (long)P (Reservation (app), "ReservationNo") });
			// A decline answers with alert code 5, which the app shows as no cars available (see
			// AlertCodeToStep).
			Assert.Equal (5, (int)declined["PushAlertCode"]);
			app.Until ("\"No Cars Available\"");
			Assert.Contains ("#btnNear \"619 E Colfax Ave", app.Screen);
			app.Device.Tap ("btnBack");
			app.Until ("Button #btnPickUp");
			int polls = server.Asked ("GetReservations");
			app.Until (() => server.Asked ("GetReservations") >= polls + 2, "two of the app's 6 s pulses");	// they find no open request to show again
			Assert.DoesNotContain ("No Cars Available", app.Screen);
		}

		/// <summary>
		/// Input below the range or not numeric is refused and the same question is asked again; a
		/// number within the range is taken.
		/// </summary>
		[Theory]
		[InlineData ("1600", "The Number 1600 You Have Given Is Not Between 1700 & 1798.")]
		[InlineData ("x17", "The First Value Should Be A Number")]
		[InlineData ("1701", null)]
		public async Task PickUpOnAnAddressRangeAsksForAStreetNumberWithinIt (string number, string error)
		{
			await using var app = await StartOnMap ();
			app.Device.SetFix (39.7533, -105.0003);
			app.Device.Tap ("btnCurrentLoc");
			app.Until ("#btnAddress \"1700-1798 Wynkoop St");
			app.Device.Tap ("btnPickUp");
			Assert.Contains ("Provide A Number Between 1700 & 1798.", app.Screen);
			app.Device.Type ("EditText", number);
			app.Device.DialogButton ("Ok");
			if (error != null) {
				Assert.Contains (error, app.Screen);
				app.Device.DialogButton ("Ok");
				Assert.Contains ("Provide A Number Between 1700 & 1798.", app.Screen);	// asked again
				Assert.Contains ("#btnAddress \"1700-1798 Wynkoop St", app.Screen);
			} else {
				app.Until ("#txtDetail \"1701 Wynkoop St");
				// The latitude stays that of the fix; only the street number changes.
				Assert.Equal (39.7533m, P (Reservation (app), "PickUpAddress.Latitude"));
			}
		}

		[Fact]
		public async Task PickUpOnAnAddressRangeKeepsTheSameNumbersLaterInTheAddress ()
		{
			await using var app = await StartOnMap ();
			app.Device.SetFix (39.715, -104.999);
			app.Device.Tap ("btnCurrentLoc");
			app.Until ("#btnAddress \"6-8 US 6-85 Frontage Rd");
			app.Device.Tap ("btnPickUp");
			app.Device.Type ("EditText", "7");
			app.Device.DialogButton ("Ok");
			// Only the leading range is replaced. "6-8" with 7 gives "7 US 6-85 Frontage Rd", and
			// the "6-85" in the road name stays.
			app.Until ("#txtDetail \"7 US 6-85 Frontage Rd Denver\"");
		}

		[Fact]
		public async Task WithNoDriversNearbyPickUpIsRefusedAndTheListShowsNone ()
		{
			await using var app = await StartOnMap ();
			// A fix far from every driver.
			app.Device.SetFix (39.5, -104.5);
			app.Device.Tap ("btnCurrentLoc");
			app.Until ("#lblNoDrivers");
			app.Device.Tap ("btnPickUp");
			Assert.Contains ("\"Select A Driver\"", app.Screen);
			app.Device.DialogButton ("Ok");
			// The refusal keeps the app on the driver-map step.
			Assert.Equal ("SelectDriverMap", app.Get ("Passenger.Utils.AppInfo", "CurrentStep").ToString ());
			app.Device.Tap ("btnDriverList");
			app.Until ("ImageView #imageViewNoAvailability");
			Assert.DoesNotContain ("#gallery1", app.Screen);
		}

		[Fact]
		public async Task BookingAsksForSignInThenACardAndABadPromoCodeIsRefused ()
		{
			await using var server = await ServerHost.Start ();
			await NewPassenger (server, false);
			await using var app = await StartOnMap (server);
			app.Device.Tap ("btnPickUp");
			app.Until ("\"Confirm Ride\"");

			app.Device.PickItem ("lvDetails", 7);
			app.Device.Type ("txtPromo", "BOGUS");
			app.Device.DialogButton ("tcBookRideApply");
			app.Until ("The promo code BOGUS is not valid.");
			app.Device.DialogButton ("Ok");
			// A refused code leaves the coupon at 0.
			Assert.Equal (0m, P (Reservation (app), "CouponAmount"));
			Assert.Contains ("#txtDetail \"tcBookRidePromoByRidePromptUser\"", app.Screen);

			SignInFromConfirm (app);	// booking while signed out leads to sign-in
			app.Device.Tap ("btnBookRide");
			app.Until ("tcBookRideCardRequired");
			// A reservation number of 0 means nothing was booked.
			Assert.Equal (0L, P (Reservation (app), "ReservationNo"));
			string token = (string)P (app.Get ("Passenger.Application", "MyProfile"), "PassengerToken");
			Assert.Empty ((await Post (server, "Passenger", "GetReservations/" + token, new { }))["ReservationList"].AsArray ());
		}

		[Fact]
		public async Task DriverListIsSortedByMinutesAway ()
		{
			await using var app = await StartOnMap ();
			var appInfo = app.App.GetType ("Passenger.Utils.AppInfo");
			app.Device.Ui.Invoke (() => {
				var drivers = (System.Collections.IList)P (app.Get ("Passenger.Application", "CurrentDrivers"), "LocalDrivers");
				// The minutes are two-digit text, so text order and number order agree.
				var mins = new Dictionary<string, string> { { "Ben Okafor", "12" }, { "Ana Ruiz", "03" }, { "Carla Nguyen", "07" } };
				foreach (object d in drivers)
					d.GetType ().GetProperty ("MinsAway").SetValue (d, mins [(string)P (d, "DriverName")]);
				// Redisplaying the step builds the list from the minutes just set.
				appInfo.GetProperty ("CurrentStep").SetValue (null, Enum.Parse (app.App.GetType ("Passenger.Enums.PassengerStep"), "SelectDriver"));
				app.App.GetType ("Passenger.Application").GetMethod ("DisplayStep").Invoke (null, null);
			});
			app.Until ("#nameText");
			string screen = app.Screen;
			int ana = screen.IndexOf ("\"Ana Ruiz\""), carla = screen.IndexOf ("\"Carla Nguyen\""), ben = screen.IndexOf ("\"Ben Okafor\"");
			Assert.True (ana < carla && carla < ben, screen);

			// A scroll hands the adapter Ana's card for another driver, also for one whose card was dropped.
			var gallery = (Android.Widget.Gallery)app.Device.Find ("gallery1");
			int nameText = (int)app.App.GetType ("Passenger.Resource+Id").GetField ("nameText").GetValue (null);
			string[] names = null;
			app.Device.Ui.Invoke (() => {
				// This view is handed back as convertView for positions 1 and 2, as a scroll would
				// do.
				var recycled = gallery.Adapter.GetView (0, null, gallery);
				string second = ((Android.Widget.TextView)gallery.Adapter.GetView (1, recycled, gallery).FindViewById (nameText)).Text;
				foreach (object d in (System.Collections.IList)P (app.Get ("Passenger.Application", "CurrentDrivers"), "LocalDrivers"))
					d.GetType ().GetProperty ("DriverCardView").SetValue (d, null);
				names = new[] { second, ((Android.Widget.TextView)gallery.Adapter.GetView (2, recycled, gallery).FindViewById (nameText)).Text };
			});
			Assert.Equal (new[] { "Carla Nguyen", "Ben Okafor" }, names);
		}

		[Theory]
		[InlineData (0, 1.00)]
		[InlineData (25, 1.00)]		// both ends belong to the band
		[InlineData (25.005, 2.00)]	// between bands: the last band's fee
		[InlineData (40, 2.00)]
		[InlineData (5000, 2.00)]	// above every band: the last band's fee
		[InlineData (60, 0)]		// a band whose fee is 0 gives 0
		public void ServiceFeeComesFromTheBandHoldingTheAmount (double amount, double fee)
		{
			// The bands are not in amount order, and both ends of a band belong to it. 25.005
			// falls in the gap between 25 and 25.01.
			var device = new DeviceLoginResult { TPFeesList = new List<MelvaVoFee> {
				new MelvaVoFee { StartAmount = 0, EndAmount = 25, Fee = 1.00m },
				new MelvaVoFee { StartAmount = 50, EndAmount = 75, Fee = 0 },
				new MelvaVoFee { StartAmount = 25.01m, EndAmount = 1000, Fee = 2.00m } } };
			Assert.Equal ((decimal)fee, device.GetMelvaVoFee ((decimal)amount));
		}

		[Fact]
		public void ServiceFeeWithoutBandsIsZero ()
		{
			// A new result has an empty band list, not a null one.
			var device = new DeviceLoginResult ();
			Assert.Equal (0m, device.GetMelvaVoFee (12));
			Assert.NotNull (device.TPFeesList);
			Assert.Equal (0m, new DeviceLoginResult { TPFeesList = new List<MelvaVoFee> () }.GetMelvaVoFee (12));
		}
	}
}
