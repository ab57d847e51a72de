// Stand-in for the ride server (/TalraTix/Services/{Name}Service.svc/{Request}, also /TalraTixTest/...): JSON in, JSON out, in-memory store seeded from data/ride-data.json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;

namespace Passenger.Server
{
	/// <summary>
	/// Bodies are the JSON of the app's TalraTix classes. Calls about a signed-in passenger carry
	/// its PassengerToken as the segment after the request name. The Driver service also takes
	/// what a driver's phone sends (Accept, Decline, Move, Arrive, Start, Charge, Complete, Cancel with DriverID,
	/// ReservationNo, Latitude, Longitude, Fare); each sets the reservation's PushAlertCode as the
	/// app's PushMessageCodes name it.
	/// </summary>
	public static class Ride
	{
		// PushMessageCodes of the app.
		const int NoCarsAvail = 5, DriverEnRoute = 10, DriverArrived = 20, PassCancelled = 30, RideInProgress = 40, RideComplete = 50, ChargingCard = 70, NewRide = 100, DriverCancelled = 110;

		public static void Map (WebApplication app, string dataDir, IConfiguration config)
		{
			var store = new Store (JsonNode.Parse (File.ReadAllText (Path.Combine (dataDir, "ride-data.json"))).AsObject ());

			foreach (string pattern in new[] { "/{root}/Services/{svc}.svc/{req}/{**arg}", "/test/{root}/Services/{svc}.svc/{req}/{**arg}" })
				app.MapMethods (pattern, new[] { "GET", "POST" }, async (HttpContext ctx, string root, string svc, string req, string arg) =>
				{
					if (!root.StartsWith ("TalraTix", StringComparison.OrdinalIgnoreCase))
						return Results.NotFound ();

					string body = await new StreamReader (ctx.Request.Body).ReadToEndAsync ();
					JsonNode data = string.IsNullOrWhiteSpace (body) ? new JsonObject () : JsonNode.Parse (body);
					string name = svc.ToLowerInvariant ();
					name = name.EndsWith ("service") ? name.Substring (0, name.Length - 7) : name;
					object answer;

					lock (store)
						answer = store.Answer (name + "/" + req.ToLowerInvariant (), (arg ?? "").Split ('/'), data);

					if (answer == null)
						return Results.NotFound ();

					return Results.Content (answer is JsonNode n ? n.ToJsonString (Plain) : answer.ToString (), answer is JsonNode ? "application/json" : "text/plain");
				});
		}

		static readonly JsonSerializerOptions Plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		static JsonObject Error (string pMsg)
		{
			return new JsonObject { ["ErrorNo"] = 1, ["ErrorMsg"] = pMsg };
		}

		static string Str (JsonNode pNode, string pName)
		{
			JsonNode v = pNode is JsonObject o ? o[pName] : null;
			return v == null ? "" : v.ToString ();
		}

		static decimal Num (JsonNode pNode, string pName)
		{
			decimal d;
			return decimal.TryParse (Str (pNode, pName), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
		}

		static string Digits (string pText)
		{
			return new string ((pText ?? "").Where (char.IsDigit).ToArray ());
		}

		static string Now ()
		{
			return DateTime.UtcNow.ToString ("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Great-circle distance in miles.
		/// </summary>
		public static double Miles (double pLat1, double pLng1, double pLat2, double pLng2)
		{
			double r = Math.PI / 180, a = Math.Pow (Math.Sin ((pLat2 - pLat1) * r / 2), 2) + Math.Cos (pLat1 * r) * Math.Cos (pLat2 * r) * Math.Pow (Math.Sin ((pLng2 - pLng1) * r / 2), 2);
			return 3958.8 * 2 * Math.Asin (Math.Min (1, Math.Sqrt (a)));
		}

		class Store
		{
			readonly JsonObject mData;
			readonly Dictionary<string, long> mDevices = new Dictionary<string, long> (StringComparer.OrdinalIgnoreCase);
			readonly List<JsonObject> mPassengers = new List<JsonObject> ();
			readonly List<JsonObject> mReservations = new List<JsonObject> ();
			readonly List<JsonObject> mKept = new List<JsonObject> ();	// feedback, invitations, passwords sent
			long mNextID = 1000;

			public Store (JsonObject pData)
			{
				mData = pData;
			}

			JsonArray Drivers { get { return mData["drivers"].AsArray (); } }

			IEnumerable<string> Settings { get { return mData["settings"].AsArray ().Select (s => s.ToString ()); } }

			string Setting (string pName)
			{
				string s = Settings.FirstOrDefault (p => p.StartsWith (pName + "=", StringComparison.OrdinalIgnoreCase));
				return s == null ? "" : s.Substring (pName.Length + 1);
			}

			JsonObject Driver (long pID)
			{
				return Drivers.Select (d => d.AsObject ()).FirstOrDefault (d => (long)Num (d, "DriverID") == pID);
			}

			JsonObject ByToken (string pToken)
			{
				return mPassengers.FirstOrDefault (p => !string.IsNullOrEmpty (pToken) && Str (p, "PassengerToken") == pToken);
			}

			JsonObject ByPhone (string pPhone)
			{
				return mPassengers.FirstOrDefault (p => Digits (Str (p, "LoginPhone")) == Digits (pPhone));
			}

			/// <summary>
			/// The passenger as the app sees it: no password, no card numbers.
			/// </summary>
			static JsonObject View (JsonObject pPassenger)
			{
				JsonObject v = pPassenger.DeepClone ().AsObject ();
				v.Remove ("Password");
				foreach (JsonObject c in v["CardList"].AsArray ().Select (c => c.AsObject ())) {
					c.Remove ("CardNumber");
					c.Remove ("CVV");
				}
				return v;
			}

			public object Answer (string pCall, string[] pArgs, JsonNode pData)
			{
				JsonObject body = pData as JsonObject;
				JsonObject pass = ByToken (pArgs[0]);

				switch (pCall) {
				case "datetime/getoffset":
					return (DateTime.UtcNow - new DateTime (1970, 1, 1)).TotalSeconds.ToString (CultureInfo.InvariantCulture);
				case "device/login":
					return Login (body);
				case "account/getaccount":
					return Str (body, "AccountNo").Equals (Str (mData["account"], "AccountNo"), StringComparison.OrdinalIgnoreCase)
						? mData["account"].DeepClone () : Error ("Unknown account " + Str (body, "AccountNo") + ".");
				case "passenger/createaccount":
					return CreateAccount (body);
				case "passenger/signin":
				case "passenger/sendpassword":
					JsonObject found = ByPhone (Str (body, "LoginPhone"));
					if (found == null)
						return Error ("No account was found for this phone number.");
					if (pCall == "passenger/sendpassword") {
						mKept.Add (new JsonObject { ["PasswordSentTo"] = Str (found, "LoginPhone") });
						return new JsonObject { ["LoginPhone"] = Str (found, "LoginPhone") };
					}
					return Str (found, "Password") == Str (body, "Password") ? View (found) : Error ("The password is not correct.");
				case "gps/getnearbydrivers":
					return NearBy (body);
				case "driver/getdriverlocation":
					return DriverLocation (body);
				case "support/sendfeedback":
					if (string.IsNullOrWhiteSpace (Str (body, "Feedback")))
						return Error ("Please enter your feedback.");
					mKept.Add (new JsonObject { ["DeviceID"] = pArgs[0], ["PassengerID"] = Num (ByToken (pArgs.Length > 1 ? pArgs[1] : ""), "PassengerID"), ["Feedback"] = Str (body, "Feedback") });
					return new JsonObject { ["Feedback"] = Str (body, "Feedback") };
				case "coupon/validatecoupon":
					JsonNode coupon = mData["coupons"].AsArray ().FirstOrDefault (c => Str (c, "CouponCode").Equals (Str (body, "CouponCode"), StringComparison.OrdinalIgnoreCase));
					return coupon != null ? new JsonObject { ["CouponCode"] = Str (coupon, "CouponCode"), ["Amount"] = Num (coupon, "Amount"), ["ErrorNo"] = 0 }
						: Error ("The promo code " + Str (body, "CouponCode") + " is not valid.");
				}

				if (pCall.StartsWith ("driver/"))
					return DriverAction (pCall.Substring (7), body);

				if (!pCall.StartsWith ("passenger/"))
					return null;

				if (pass == null)
					return pCall == "passenger/getreservations" ? new JsonObject { ["ReservationList"] = new JsonArray () } : Error ("Please sign in again.");

				switch (pCall) {
				case "passenger/updateaccount":
					JsonObject other = ByPhone (Str (body, "LoginPhone"));
					if (Digits (Str (body, "LoginPhone")).Length != 10 || (other != null && other != pass))
						return Error ("The phone number is not valid or belongs to another account.");
					foreach (string f in new[] { "Name", "Email", "LoginPhone" })
						pass[f] = Str (body, f);
					return View (pass);
				case "passenger/updatepassword":
					if (Str (pass, "Password") != Str (body, "CurrentPassword"))
						return Error ("The current password is not correct.");
					if (string.IsNullOrEmpty (Str (body, "NewPassword")))
						return Error ("Please enter a new password.");
					pass["Password"] = Str (body, "NewPassword");
					return View (pass);
				case "passenger/addandupdatecards":
					string msg = SaveCard (pass, body);
					return msg == null ? View (pass) : Error (msg);
				case "passenger/deletecard":
					JsonArray cards = pass["CardList"].AsArray ();
					JsonNode card = cards.FirstOrDefault (c => Str (c, "CardToken") == Str (body, "CardToken"));
					if (card == null)
						return Error ("The card was not found.");
					cards.Remove (card);
					if (cards.Count > 0 && !cards.Any (c => (bool)c["IsDefault"]))
						cards[0]["IsDefault"] = true;
					return View (pass);
				case "passenger/invitedriver":
					string cell = Digits (pData.ToString ());
					if (cell.Length != 10)
						return Error ("Please enter a 10 digit mobile number.");
					JsonObject known = Drivers.Select (d => d.AsObject ()).FirstOrDefault (d => Digits (Str (d, "DriverCell")) == cell);
					mKept.Add (new JsonObject { ["InvitedBy"] = Num (pass, "PassengerID"), ["DriverCell"] = cell });
					return new JsonObject { ["MessageSent"] = true, ["NewDriver"] = known == null, ["DriverCell"] = cell, ["DriverID"] = known == null ? 0 : Num (known, "DriverID"), ["ErrorNo"] = 0 };
				case "passenger/addreservation":
					return AddReservation (pass, body);
				case "passenger/getreservations":
					JsonArray open = new JsonArray (Open (pass).Select (r => r.DeepClone ()).ToArray ());
					// "No cars" is told once, as its push would be; then the request is over.
					foreach (JsonObject r in Open (pass).Where (r => Num (r, "PushAlertCode") == NoCarsAvail).ToList ())
						r["Status"] = "FULFILLED";
					return new JsonObject { ["PassengerID"] = Num (pass, "PassengerID"), ["ReservationList"] = open };
				}

				JsonObject res = Open (pass).FirstOrDefault (r => Num (r, "ReservationNo") == Num (body, "ReservationNo"));
				if (res == null)
					return Error ("Reservation " + Str (body, "ReservationNo") + " was not found.");

				if (pCall == "passenger/updatereservationstatus" && Str (body, "Status").Equals ("STARTED", StringComparison.OrdinalIgnoreCase))
					Move (res, RideInProgress, "STARTED", "Ride in progress");
				else if (pCall == "passenger/updatereservationstatus") {
					// Any other status from the rider ends the request: it is fulfilled as cancelled.
					Move (res, PassCancelled, "FULFILLED", "Cancelled by rider");
					res["Cancelled"] = true;
				} else if (pCall == "passenger/ratereservation") {
					res["ThumbsUp"] = (bool?)body["ThumbsUp"] ?? false;
					res["FeedBack"] = Str (body, "FeedBack");
					res["Status"] = "FULFILLED";
					Rate (Driver ((long)Num (res, "DriverID")), res["ThumbsUp"].GetValue<bool> ());
				} else
					return null;

				return res.DeepClone ();
			}

			JsonObject Login (JsonObject pLogin)
			{
				string serial = Str (pLogin, "SerialNo");
				if (serial == "")
					return Error ("The device has no serial number.");
				if (!mDevices.ContainsKey (serial))
					mDevices[serial] = mDevices.Count + 1;

				JsonObject r = mData["device"].DeepClone ().AsObject ();
				r["DeviceID"] = mDevices[serial];
				r["ServerTime"] = (DateTime.UtcNow - new DateTime (1970, 1, 1)).TotalSeconds;
				r["Settings"] = new JsonArray (Settings.Select (s => (JsonNode)new JsonObject { ["Name"] = s.Split ('=')[0], ["Value"] = s.Substring (s.IndexOf ('=') + 1) }).ToArray ());
				r["ErrorNo"] = 0;
				mKept.Add (new JsonObject { ["DeviceID"] = mDevices[serial], ["Promo"] = Str (pLogin, "Promo"), ["PassengerCell"] = Str (pLogin, "PassengerCell") });
				return r;
			}

			JsonObject CreateAccount (JsonObject pNew)
			{
				if (Digits (Str (pNew, "LoginPhone")).Length != 10 || Str (pNew, "Password") == "" || Str (pNew, "Name") == "")
					return Error ("Please enter your name, a 10 digit phone number and a password.");
				if (ByPhone (Str (pNew, "LoginPhone")) != null)
					return Error ("An account already exists for this phone number.");

				JsonObject p = new JsonObject ();
				foreach (string f in new[] { "Name", "Email", "LoginPhone", "Password", "AccountNo" })
					p[f] = Str (pNew, f);
				p["PassengerID"] = ++mNextID;
				p["PassengerToken"] = Guid.NewGuid ().ToString ("N");
				p["CustomerDeviceID"] = Num (pNew, "CustomerDeviceID");
				p["CardList"] = new JsonArray ();
				p["PassengerCoupons"] = new JsonArray ();

				foreach (JsonObject c in (pNew["CardList"] as JsonArray ?? new JsonArray ()).Select (c => c.AsObject ())) {
					string msg = SaveCard (p, c);
					if (msg != null)
						return Error (msg);
				}

				mPassengers.Add (p);
				return View (p);
			}

			/// <summary>
			/// Adds a card (no token yet) or updates the one with the token; null when saved.
			/// </summary>
			static string SaveCard (JsonObject pPassenger, JsonObject pCard)
			{
				JsonArray cards = pPassenger["CardList"].AsArray ();
				JsonObject card = cards.Select (c => c.AsObject ()).FirstOrDefault (c => Str (pCard, "CardToken") != "" && Str (c, "CardToken") == Str (pCard, "CardToken"));
				string number = Str (pCard, "CardNumber");

				if (card == null || (number != "" && !number.Contains ('*'))) {
					number = Digits (number);
					if (number.Length < 13 || number.Length > 16)
						return "The card number is not valid.";
				}
				if (card == null) {
					card = new JsonObject { ["CardToken"] = Guid.NewGuid ().ToString ("N") };
					cards.Add (card);
				}
				if (number != "" && !number.Contains ('*')) {
					card["CardNumber"] = number;
					card["CardNumberDisplay"] = number.Substring (0, 1) + new string ('*', number.Length - 5) + number.Substring (number.Length - 4);	// the app reads the card type from the first digit
					card["CardType"] = number[0] == '4' ? "Visa" : number[0] == '5' ? "MasterCard" : number[0] == '3' ? "AmericanExpress" : "Discover";
				}
				foreach (string f in new[] { "CardHolder", "CardExpMonth", "CardExpYear", "CVV" })
					card[f] = Str (pCard, f);

				bool isDefault = ((bool?)pCard["IsDefault"] ?? false) || cards.Count == 1;
				if (isDefault)
					foreach (JsonNode c in cards)
						c["IsDefault"] = false;
				card["IsDefault"] = isDefault || ((bool?)card["IsDefault"] ?? false);
				return null;
			}

			IEnumerable<JsonObject> Open (JsonObject pPassenger)
			{
				return mReservations.Where (r => Num (r, "PassengerID") == Num (pPassenger, "PassengerID") && Str (r, "Status") != "FULFILLED");
			}

			JsonObject AddReservation (JsonObject pPassenger, JsonObject pRes)
			{
				if (Num (pRes["PickUpAddress"], "Latitude") == 0)
					return Error ("The pick-up address is missing.");
				long driverID = (long)Num (pRes, "DriverID");
				if (driverID > 0 && Driver (driverID) == null)
					return Error ("The driver was not found.");

				JsonObject r = pRes.DeepClone ().AsObject ();
				r["ReservationNo"] = ++mNextID;
				r["PassengerID"] = Num (pPassenger, "PassengerID");
				r["FirstPing"] = Now ();
				r["ErrorMsg"] = null;
				if (driverID > 0)
					r["Driver"] = Driver (driverID).DeepClone ();
				if (Str (r, "PromoCode") != "") {
					JsonNode coupon = mData["coupons"].AsArray ().FirstOrDefault (c => Str (c, "CouponCode").Equals (Str (r, "PromoCode"), StringComparison.OrdinalIgnoreCase));
					r["CouponAmount"] = coupon == null ? 0 : Num (coupon, "Amount");
				}
				Move (r, NewRide, "NEW", "Contacting drivers");
				mReservations.Add (r);
				return r.DeepClone ().AsObject ();
			}

			static void Move (JsonObject pRes, int pCode, string pStatus, string pAlert)
			{
				pRes["PushAlertCode"] = pCode;
				pRes["Status"] = pStatus;
				pRes["PushAlert"] = pAlert;
			}

			static void Rate (JsonObject pDriver, bool pLike)
			{
				if (pDriver == null)
					return;
				int likes = (int)Num (pDriver, "LikesCount") + (pLike ? 1 : 0), all = (int)Num (pDriver, "RatingsCount") + 1;
				pDriver["LikesCount"] = likes;
				pDriver["RatingsCount"] = all;
				pDriver["LikePercent"] = likes * 100 / all;
			}

			JsonObject NearBy (JsonObject pFix)
			{
				double lat = (double)Num (pFix, "Latitude"), lng = (double)Num (pFix, "Longitude");
				double radius = double.Parse (Setting ("ASVC_CURRENT_DRIVER_SEARCH_RADIUS"), CultureInfo.InvariantCulture);
				var near = Drivers.Select (d => d.AsObject ())
					.Select (d => new { d, miles = Miles (lat, lng, (double)Num (d["GPS"], "Latitude"), (double)Num (d["GPS"], "Longitude")) })
					.Where (x => x.miles <= radius).OrderBy (x => x.miles)
					.Select (x => (JsonNode)Located (x.d)).ToArray ();

				return new JsonObject { ["LocalDrivers"] = new JsonArray (near), ["Settings"] = new JsonArray (Settings.Select (s => (JsonNode)s).ToArray ()), ["ErrorNo"] = 0 };
			}

			/// <summary>
			/// The driver with its fix; the stand-in's drivers report their fix continuously, so it
			/// is as of now. A driver is tracked unless the data file says otherwise.
			/// </summary>
			static JsonObject Located (JsonObject pDriver)
			{
				JsonObject d = pDriver.DeepClone ().AsObject ();
				d["GPS"]["GpsTime"] = Now ();
				d["GPS"]["TeldaTiaDriver"] = (bool?)d["GPS"]["TeldaTiaDriver"] ?? true;
				d["GPS"]["Settings"] ??= new JsonArray ();
				return d;
			}

			JsonObject DriverLocation (JsonObject pDriver)
			{
				JsonObject d = Driver ((long)Num (pDriver, "DriverID"));
				if (d == null)
					return Error ("The driver was not found.");
				JsonObject gps = Located (d)["GPS"].AsObject ();
				JsonNode list = pDriver["ReservationList"];
				JsonObject res = mReservations.FirstOrDefault (r => list is JsonArray a && a.Count > 0 && Num (r, "ReservationNo") == Num (a[0], "ReservationNo"));
				if (res != null)
					gps["Message"] = "PUSHALERTCODE=" + Str (res, "PushAlertCode");
				return gps.DeepClone ().AsObject ();
			}

			/// <summary>
			/// What a driver's phone does with a reservation.
			/// </summary>
			JsonObject DriverAction (string pAction, JsonObject pBody)
			{
				JsonObject d = Driver ((long)Num (pBody, "DriverID"));
				JsonObject res = mReservations.FirstOrDefault (r => Num (r, "ReservationNo") == Num (pBody, "ReservationNo"));
				if (d == null || res == null || Str (res, "Status") == "FULFILLED")
					return Error ("The driver or the open reservation was not found.");
				long assigned = (long)Num (res, "DriverID");
				if (pAction == "accept" || pAction == "decline" ? Num (res, "PushAlertCode") != NewRide || (assigned > 0 && assigned != Num (d, "DriverID")) : assigned != Num (d, "DriverID"))
					return Error ("The reservation is not this driver's to " + pAction + ".");

				switch (pAction) {
				case "accept":
					res["DriverID"] = Num (d, "DriverID");
					res["FleetName"] = Str (d, "Fleet");
					Move (res, DriverEnRoute, "ACCEPTED", "Driver en route");
					break;
				case "decline":
					Move (res, NoCarsAvail, "NO CARS", "No cars available");
					return res.DeepClone ().AsObject ();
				case "move":
					d["GPS"]["Latitude"] = Num (pBody, "Latitude");
					d["GPS"]["Longitude"] = Num (pBody, "Longitude");
					break;
				case "arrive":
					Move (res, DriverArrived, "ARRIVED", "Driver has arrived");
					break;
				case "start":
					Move (res, RideInProgress, "STARTED", "Ride in progress");
					break;
				case "charge":
					Move (res, ChargingCard, "CHARGING", "Charging your card");
					break;
				case "complete":
					decimal fare = Num (pBody, "Fare");
					if (fare <= 0)
						return Error ("Please enter the fare.");
					// Tip at the booked percent plus the service fee of the band the fare falls in.
					JsonArray bands = mData["device"]["TPFeesList"].AsArray ();
					JsonNode band = bands.FirstOrDefault (b => fare >= Num (b, "StartAmount") && fare <= Num (b, "EndAmount")) ?? bands.Last ();
					decimal tip = Math.Round (fare * Num (res, "ServiceTip") / 100, 2) + Num (band, "Fee"), discount = Math.Min (Num (res, "CouponAmount"), fare);
					res["RideEndedFare"] = fare;
					res["RideEndedSubTotal"] = fare;
					res["RideEndedServiceTipFee"] = tip;
					res["RideEndedDiscount"] = discount;
					res["RideEndedTotalCharge"] = fare + tip - discount;
					Move (res, RideComplete, "COMPLETED", "Ride complete");
					break;
				case "cancel":
					res["Cancelled"] = true;
					Move (res, DriverCancelled, "DRIVER CANCELLED", "Driver cancelled");
					break;
				default:
					return null;
				}
				res["Driver"] = Located (d);
				return res.DeepClone ().AsObject ();
			}
		}
	}
}
