using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Android.Host;
using Passenger.Enums;
using Passenger.Utils;
using TalraTix;
using Xunit;

namespace Passenger.Tests
{
	/// <summary>
	/// The ride server calls through the app's TalraTix classes, with the app running on the device
	/// stand-in against the server stand-in.
	/// </summary>
	public class RideServerTests
	{
		/// <summary>Server, app on a fresh device, and a driver's phone.</summary>
		sealed class Ride : IAsyncDisposable
		{
			public ServerHost Server;
			public Device Device;
			string mDir;

			public static async Task<Ride> Start ()
			{
				// The server starts first because its constructor sets PASSENGER_WEB_HOST, and the
				// app reads the server address when it boots. The folder name holds a new Guid, so
				// no test sees another test's device files.
				var r = new Ride { Server = await ServerHost.Start (), mDir = Path.Combine (Path.GetTempPath (), "ride-" + Guid.NewGuid ().ToString ("N")) };
				// The app keeps its state in static fields; each test starts from a first run.
				try { Application.HideAlertDialog (); } catch (Exception) { }
				// This must be set before Boot so that the app takes its start-up path. A finished
				// device login clears it.
				Application.IsAppStartingUp = true;
				Application.MyAccount = new RideAccount ();
				Application.MyProfile = new RidePassenger ();
				Application.CurrentReservation = new RideReservation ();
				AppInfo.MyDevice = new DeviceLoginResult ();
				r.Boot ();
				return r;
			}

			void Boot ()
			{
				Device = new Device (new DeviceSettings { AppDataDir = Path.Combine (mDir, "data"), ExternalStorageDir = Path.Combine (mDir, "sd"),
					PhoneNumber = "3035550199", Carrier = "Carrier", SimSerial = "89014103211118510720", AndroidId = "a1b2c3", Latitude = 39.7392, Longitude = -104.9903 });
				// The handler is attached before Start so that every end of the app, whether from
				// Restart or from DisposeAsync, ends the timers of the app assembly. Without it,
				// those timers would keep running against the static state that the next test
				// resets.
				Device.AppEnded += () => AppHost.EndTimers (typeof (Application).Assembly);
				Device.Start (typeof (Application).Assembly);
			}

			/// <summary>Quits the app and starts it again on the same device folders.</summary>
			public void Restart ()
			{
				// Account and reservation stay in memory, but profile and device login are
				// replaced. This way the check after a restart can only pass if they are loaded
				// again from the device folders.
				Device.Quit ();
				Application.IsAppStartingUp = true;
				Application.MyProfile = new RidePassenger ();
				AppInfo.MyDevice = new DeviceLoginResult ();
				Boot ();
			}

			public void Run (Action a) { Device.Ui.Invoke (a); }

			/// <summary>
			/// This relies on Invoke returning only after the lambda has run. Otherwise the caller
			/// would get default(T).
			/// </summary>
			public T Get<T> (Func<T> f) { T v = default (T); Device.Ui.Invoke (() => v = f ()); return v; }

			/// <summary>Waits until the screen shows the alert with the text, and closes it.</summary>
			public void WaitText (string text)
			{
				AppHost.Until (Device, text);
				Device.DialogButton ("Ok");
			}

			/// <summary>Logs the device in and signs a new passenger up with a card.</summary>
			public void SignUp (string phone)
			{
				AppHost.Until (Device, () => AppInfo.CurrentStep == PassengerStep.NewPassenger, "first run asks for the new passenger");
				Run (() => Application.MyApplication.LoginDevice (""));
				AppHost.Until (Device, () => AppInfo.MyDevice.DeviceID > 0, "device login");
				Run (() => {
					var p = new RidePassenger { Name = "Pat Rider", LoginPhone = phone, Password = "secret1", Email = "pat@mail.example" };
					p.CardList.Add (new RideCard { CardNumber = "4111111111111111", CardHolder = "Pat Rider", CardExpMonth = "03", CardExpYear = "40", CVV = "123" });
					p.CreateAccount ();
				});
				AppHost.Until (Device, () => Application.MyProfile.PassengerID > 0, "account created");
			}

			/// <summary>Signs up and books a ride from the closest driver; gives the reservation number.</summary>
			public string Book (string phone)
			{
				SignUp (phone);
				Run (() => {
					// No driver is chosen here (DriverID 0). The tests set the driver later by
					// having one accept.
					var r = Application.CurrentReservation = new RideReservation { ServiceTip = 20, DriverID = 0 };
					r.PickUpAddress.Latitude = 39.7392m;
					r.PickUpAddress.Longitude = -104.9903m;
					r.PickUpAddress.Street = "619 E Colfax Ave";
					r.CCard = Application.MyProfile.GetDefaultCard ();
					Application.MyProfile.AddReservation (r);
				});
				// Both conditions are awaited, so callers start from the request screen and not
				// just from a saved number.
				AppHost.Until (Device, () => Application.CurrentReservation.ReservationNo > 0 && AppInfo.CurrentStep == PassengerStep.RequestRide, "ride requested");
				return Application.CurrentReservation.ReservationNo.ToString ();
			}

			/// <summary>What a driver's phone sends.</summary>
			public async Task<string> Driver (string action, string json)
			{
				using var http = new HttpClient ();
				// The driver's side goes straight to the server, not through the app. The body is
				// returned as text because the tests look for error wording in it rather than at
				// status codes.
				var r = await http.PostAsync (Server.Url + "/TalraTix/Services/DriverService.svc/" + action, new StringContent (json, Encoding.UTF8, "application/json"));
				return await r.Content.ReadAsStringAsync ();
			}

			public async ValueTask DisposeAsync ()
			{
				Device.Quit ();
				await Server.DisposeAsync ();
				// The device quits and the server stops before the folder is deleted. A delete
				// that fails with IOException is ignored so that clean-up cannot fail a test.
				try { Directory.Delete (mDir, true); } catch (IOException) { }
			}
		}

		[Fact]
		public async Task DeviceLoginLoadsAccountAndDeviceSettingsThenShowsTheTour ()
		{
			await using var ride = await Ride.Start ();
			AppHost.Until (ride.Device, () => AppInfo.CurrentStep == PassengerStep.NewPassenger && Application.MyAccount.Name == "Town Cab Co", "account loaded, new passenger asked");

			ride.Run (() => Application.MyApplication.LoginDevice ("WELCOME5"));

			AppHost.Until (ride.Device, () => AppInfo.MyDevice.DeviceID > 0, "device registered");
			Assert.False (Application.IsAppStartingUp);
			Assert.Equal (PassengerStep.TourSelectDriverMap, ride.Get (() => AppInfo.CurrentStep));
			Assert.Equal (20, AppInfo.MyDevice.ServiceTipPct);
			Assert.Equal (3, Application.MyAccount.PriceList.Count);
			// The app's clock offset from the server must be within 5 either way.
			Assert.InRange (Math.Abs (AppInfo.ServerTimeOffset), 0, 5);
		}

		[Fact]
		public async Task PassengerSignsUpSignsInChangesPasswordAndStaysSignedIn_WrongPasswordIsRefused ()
		{
			await using var ride = await Ride.Start ();
			ride.SignUp ("3035551234");
			// The token is kept so the later sign-ins can be shown to return the same passenger.
			string token = Application.MyProfile.PassengerToken;

			ride.Run (() => new RidePassenger { LoginPhone = "3035551234", Password = "wrong" }.SignIn ());
			ride.WaitText ("The password is not correct.");
			ride.Run (() => new RidePassenger { LoginPhone = "3035559876", Password = "secret1" }.SignIn ());
			ride.WaitText ("No account was found for this phone number.");

			// This is called directly rather than through Run because its result is read back. A
			// null ErrorMsg means the change was accepted.
			Assert.Equal ("The current password is not correct.", Application.MyProfile.UpdatePassword (new ChangePassword { CurrentPassword = "nope", NewPassword = "secret2" }).ErrorMsg);
			Assert.Null (Application.MyProfile.UpdatePassword (new ChangePassword { CurrentPassword = "secret1", NewPassword = "secret2" }).ErrorMsg);

			ride.Run (() => new RidePassenger { LoginPhone = "3035551234", Password = "secret2" }.SignIn ());
			AppHost.Until (ride.Device, () => Application.MyProfile.PassengerToken == token && Application.MyProfile.Password == "secret2", "signed in with the new password");
			Assert.Equal ("4***********1111", Application.MyProfile.GetCardNo ());

			ride.Restart ();
			AppHost.Until (ride.Device, () => AppInfo.MyDevice.DeviceID > 0 && Application.MyProfile.PassengerToken == token, "the saved profile is loaded after the next login");
			Assert.Equal ("secret2", Application.MyProfile.Password);
		}

		[Fact]
		public async Task CardsAreAddedMaskedMadeDefaultAndDeleted_BadNumberIsRefused ()
		{
			await using var ride = await Ride.Start ();
			ride.SignUp ("3035551235");

			ride.Run (() => Application.MyProfile.AddAndUpdateCards (new RideCard { CardNumber = "5555555555554444", CardExpMonth = "01", CardExpYear = "39", IsDefault = true }));
			AppHost.Until (ride.Device, () => Application.MyProfile.CardList.Count == 2, "second card saved");
			RideCard master = Application.MyProfile.GetDefaultCard ();
			Assert.Equal ("5***********4444", master.CardNumberDisplay);
			Assert.Equal ("MasterCard", master.CardType);
			Assert.Null (master.CardNumber);

			var bad = Application.MyProfile.AddAndUpdateCards (new RideCard { CardNumber = "1234" }, true);
			Assert.Contains ("The card number is not valid.", bad.Content);

			ride.Run (() => Application.MyProfile.DeleteCard (master));
			AppHost.Until (ride.Device, () => Application.MyProfile.CardList.Count == 1 && Application.MyProfile.CardList[0].IsDefault, "card deleted, the other made default");
		}

		[Fact]
		public async Task NearbyDriversAreThoseWithinTheSearchRadius ()
		{
			await using var ride = await Ride.Start ();

			DriversContainer near = await new GPSInfo { Latitude = 39.7392m, Longitude = -104.9903m }.GetNearByDriversSync ();

			Assert.Equal (new long[] { 11, 12, 13 }, near.LocalDrivers.Select (d => d.DriverID).OrderBy (d => d).ToArray ());
			Assert.Equal (5, near.SearchRadius);
			Assert.True (near.LocalDrivers.All (d => d.GPS.TeldaTiaDriver && d.GPS.GpsTime != null));
		}

		[Fact]
		public async Task CouponFeedbackAndInvitation_UnknownCouponAndBadCellAreRefused ()
		{
			await using var ride = await Ride.Start ();
			ride.SignUp ("3035551236");

			ride.Run (() => new RideCoupon ().ValidateCoupon ("NOSUCH"));
			ride.WaitText ("The promo code NOSUCH is not valid.");
			ride.Run (() => new RideCoupon ().ValidateCoupon ("ride10"));
			AppHost.Until (ride.Device, () => Application.CurrentReservation.CouponAmount == 10m && Application.CurrentReservation.PromoCode == "RIDE10", "coupon applied");

			ride.Run (() => new SupportFeedback { Feedback = "" }.SendFeedback ());
			ride.WaitText ("Please enter your feedback.");

			ride.Run (() => Application.MyProfile.InviteDriver ("303555"));
			ride.WaitText ("Please enter a 10 digit mobile number.");
			ride.Run (() => Application.MyProfile.InviteDriver ("3035550142"));
			ride.WaitText ("Your invitation was sent to 3035550142.");
		}

		[Fact]
		public async Task ReservationMovesFromRequestToRatedAsTheDriverDrives ()
		{
			await using var ride = await Ride.Start ();
			string no = ride.Book ("3035551237");

			// Arrive before Accept must be refused, because no driver holds the reservation yet.
			Assert.Contains ("not this driver's", await ride.Driver ("Arrive", "{\"DriverID\":12,\"ReservationNo\":" + no + "}"));
			await ride.Driver ("Accept", "{\"DriverID\":12,\"ReservationNo\":" + no + "}");
			AppHost.Until (ride.Device, () => AppInfo.CurrentStep == PassengerStep.DriverEnRoute && Application.CurrentReservation.DriverID == 12, "driver en route");

			await ride.Driver ("Arrive", "{\"DriverID\":12,\"ReservationNo\":" + no + "}");
			AppHost.Until (ride.Device, () => Application.CurrentReservation.PushAlertCode == (int)PushMessageCodes.DriverArrived, "driver arrived");
			// The passenger's side marks the ride as started after the driver has arrived.
			ride.Run (() => Application.MyProfile.UpdateReservationStatus (LanvoDex.Passenger.Enums.ReservationStatus.STARTED));
			AppHost.Until (ride.Device, () => Application.CurrentReservation.PushAlertCode == (int)PushMessageCodes.RideInProgress, "ride started");

			await ride.Driver ("Complete", "{\"DriverID\":12,\"ReservationNo\":" + no + ",\"Fare\":18.40}");
			AppHost.Until (ride.Device, () => AppInfo.CurrentStep == PassengerStep.RateRide, "rate the ride");
			Assert.Equal (18.40m, Application.CurrentReservation.RideEndedFare);
			// The worked fee is 18.40 * 0.2 + 1 = 3.68 + 1 = 4.68. The 0.2 matches the ServiceTip
			// of 20 set in Book.
			Assert.Equal (18.40m * 0.2m + 1m, Application.CurrentReservation.RideEndedServiceTipFee);

			ride.Run (() => AppInfo.RateRide (true, "Great ride"));
			AppHost.Until (ride.Device, () => AppInfo.CurrentStep == PassengerStep.RatingSubmitted, "rating submitted");
			Assert.Empty (Application.MyProfile.GetReservationSync ().ReservationList);
		}
	
		[Fact]
		public async Task RiderCancelsTheRequest_TheReservationIsClosedForDrivers ()
		{
			await using var ride = await Ride.Start ();
			string no = ride.Book ("3035551238");

			ride.Device.Tap ("btnCancel");

			AppHost.Until (ride.Device, () => AppInfo.CurrentStep == PassengerStep.SelectDriverMap, "back on the home map");
			Assert.Empty (Application.MyProfile.GetReservationSync ().ReservationList);
			// Once cancelled, the reservation is unknown to drivers, so Accept answers "not
			// found".
			Assert.Contains ("not found", await ride.Driver ("Accept", "{\"DriverID\":11,\"ReservationNo\":" + no + "}"));
		}

		[Fact]
		public async Task DriverCancelsAfterAccepting_TheRiderRatesAndTheReservationCloses ()
		{
			await using var ride = await Ride.Start ();
			string no = ride.Book ("3035551239");
			await ride.Driver ("Accept", "{\"DriverID\":11,\"ReservationNo\":" + no + "}");
			AppHost.Until (ride.Device, () => AppInfo.CurrentStep == PassengerStep.DriverEnRoute, "driver en route");

			await ride.Driver ("Cancel", "{\"DriverID\":11,\"ReservationNo\":" + no + "}");
			AppHost.Until (ride.Device, () => AppInfo.CurrentStep == PassengerStep.DriverCancelled, "driver cancelled");
			ride.Device.Tap ("btnDislike");

			AppHost.Until (ride.Device, () => AppInfo.CurrentStep == PassengerStep.RatingSubmitted, "rating submitted");
			Assert.Empty (Application.MyProfile.GetReservationSync ().ReservationList);
		}
	}
}
