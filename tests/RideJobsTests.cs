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
		static async Task<AppHost> Booked ()
		{
			var app = await AppHost.Start ();
			var d = app.Device;
			d.Type ("editTextEMail", "ann@example.com");
			d.Tap ("imageButtonLogin");
			Until (app, "#btnStart");
			d.Tap ("btnStart");
			Until (app, "Ben Okafor");
			d.Tap ("btnPickUp");
			d.Tap ("btnBookRide");
			d.Type ("createAccountTxtName", "Ann Lee");
			d.Type ("createAccountTxtPassword", "secret1");
			d.Tap ("logInBtnOk");
			Until (app, "#txtCardNo");
			d.Type ("txtCardHolder", "Ann Lee");
			d.Type ("txtCardNo", "4111111111111111");
			d.Type ("txtCardExpiry", "12/29");
			d.Type ("txtCardCVV", "123");
			d.Tap ("btnOk");
			Until (app, "************1111");
			d.Tap ("btnBookRide");
			Until (app, "Requesting your driver");
			return app;
		}

		static void Until (AppHost app, string text, int ms = 20000)
		{
			string screen = null;
			if (!app.Device.WaitFor (() => (screen = app.Device.Render ()).Contains (text), ms))
				Assert.Fail ("Not shown: " + text + "\n" + screen);
		}

		static long ReservationNo (AppHost app)
		{
			object r = app.Get ("Passenger.Application", "CurrentReservation");
			return (long)r.GetType ().GetProperty ("ReservationNo").GetValue (r);
		}

		/// <summary>What the driver's phone sends to the ride server.</summary>
		static async Task<string> Driver (AppHost app, string action, long driverID, string more = "")
		{
			using var http = new HttpClient ();
			var body = "{\"DriverID\":" + driverID + ",\"ReservationNo\":" + ReservationNo (app) + more + "}";
			var resp = await http.PostAsync (app.Server.Url + "/TalraTix/Services/DriverService.svc/" + action, new StringContent (body, Encoding.UTF8, "application/json"));
			return await resp.Content.ReadAsStringAsync ();
		}

		[Fact]
		public async Task CancelNoKeepsTheRide ()
		{
			await using (var app = await Booked ()) {
				await Driver (app, "Accept", 12);
				Until (app, "Driver en route");
				app.Device.Tap ("btnCancel");
				Until (app, "#btnYes");
				app.Device.Tap ("btnNo");
				object map = app.Get ("Passenger.Application", "MyApplication").GetType ().GetField ("MyMap").GetValue (app.Get ("Passenger.Application", "MyApplication"));
				Assert.NotNull (map);
				Assert.DoesNotContain ("(disabled)", app.Screen);
			}
		}
	}
}
