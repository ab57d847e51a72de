using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using LanvoDex;
using LanvoDex.GPS;
using System.Globalization;
using Newtonsoft.Json.Linq;
using Passenger;
using Passenger.Enums;
using Passenger.Utils;

namespace TalraTix
{
	/// <summary>
	/// A ride: route, driver, card, tip and notes as booked, then its status and fare as the server
	/// moves it on.
	/// </summary>
	public class RideReservation
	{
		public long ReservationNo { get; set; }
		public string Status { get; set; }
		public int PushAlertCode { get; set; }
		public string PushAlert { get; set; }
		public string FirstPing { get; set; }
		public string ErrorMsg { get; set; }
		public bool Cancelled { get; set; }

		public long DriverID { get; set; }
		public RideDriver Driver { get; set; }
		public string FleetName { get; set; }
		public RideAddress PickUpAddress { get; set; }
		public RideAddress DropOffAddress { get; set; }
		public List<RideAddress> RouteAddresses { get; set; }
		public string PickUpDate { get; set; }
		public string LocalPickUpDate { get; set; }
		public string Notes { get; set; }
		public RideCard CCard { get; set; }
		public int ServiceTip { get; set; }
		public string PromoCode { get; set; }
		public decimal CouponAmount { get; set; }

		public decimal RideEndedFare { get; set; }
		public decimal RideEndedSubTotal { get; set; }
		public decimal RideEndedServiceTipFee { get; set; }
		public decimal RideEndedDiscount { get; set; }
		public decimal RideEndedTotalCharge { get; set; }

		public bool ThumbsUp { get; set; }
		public string FeedBack { get; set; }

		public RideReservation()
		{
			Driver = new RideDriver();
			PickUpAddress = new RideAddress();
			DropOffAddress = new RideAddress();
			RouteAddresses = new List<RideAddress>();
		}

		/// <summary>
		/// Pick-up from a place the rider chose in the address search (a Places reference); then
		/// on to the next step.
		/// </summary>
		public async void SetPickUpAddress(string pReference)
		{
			bool found = await SetAddress(PickUpAddress, pReference);
			SetRoute(0, PickUpAddress);
			GoOn(found, PassengerStep.ConfirmPickUp);
		}

		/// <summary>
		/// Pick-up from the address shown on the home map, whose point the map has already set
		/// (the text is looked up only when it hasn't). With pFromGeoCoderMap the rider has
		/// confirmed it and the next step follows; otherwise the caller goes on.
		/// </summary>
		public async void SetPickUpAddress(string pAddress, bool pFromGeoCoderMap)
		{
			bool found = PickUpAddress.Latitude != 0 || await Geocode(PickUpAddress, pAddress);
			PickUpAddress.Street = pAddress;
			SetRoute(0, PickUpAddress);

			if (pFromGeoCoderMap)
				GoOn(found, PassengerStep.ConfirmPickUp);
		}

		/// <summary>
		/// Drop-off from a place the rider chose in the address search; then back to the confirm
		/// screen.
		/// </summary>
		public async Task SetDropOffAddress(string pReference)
		{
			bool found = await SetAddress(DropOffAddress, pReference);
			if (found)
				SetRoute(1, DropOffAddress);

			GoOn(found, PassengerStep.ConfirmPickUp);
		}

		void SetRoute(int pIndex, RideAddress pAddress)
		{
			if (RouteAddresses.Count > pIndex)
				RouteAddresses[pIndex] = pAddress;
			else
			{
				if (RouteAddresses.Count < pIndex)
					RouteAddresses.Add(PickUpAddress);
				RouteAddresses.Add(pAddress);
			}
		}

		static void GoOn(bool pFound, PassengerStep pDefault)
		{
			RideService.OnUiThread(true, pFound ? null : "That address could not be found.", () =>
			{
				if (AppInfo.NextStep == PassengerStep.NoAction)
					AppInfo.NextStep = pDefault;
				AppInfo.SetCurrentStepFromNextStep();
				Application.DisplayStep();
			});
		}

		static async Task<bool> SetAddress(RideAddress pAddress, string pReference)
		{
			try
			{
				GooglePlaceDetail place = await MapHelper.PlaceDetail(pReference, AppInfo.GOOGLE_API_KEY);
				if (place.result == null || place.result.geometry == null)
					return false;

				pAddress.Latitude = place.result.geometry.location.lat;
				pAddress.Longitude = place.result.geometry.location.lng;
				pAddress.PlaceName = place.result.name;
				pAddress.Street = StringUtils.IsNullOrEmpty(place.Street) ? place.result.formatted_address : place.Street;
				return true;
			}
			catch (Exception e)
			{
				Application.LogIt(e.Message);
				return false;
			}
		}

		/// <summary>
		/// Looks the text up among the places near the current address; the first match gives the
		/// point.
		/// </summary>
		static async Task<bool> Geocode(RideAddress pAddress, string pText)
		{
			try
			{
				string url = string.Format(CultureInfo.InvariantCulture, MapHelper.WebHost(MapHelper.URL_PLACE_AUTOCOMPLETE), Uri.EscapeDataString(pText ?? ""),
					Application.CurrentAddress.Latitude, Application.CurrentAddress.Longitude, 5000, AppInfo.GOOGLE_API_KEY);
				JToken first = JObject.Parse(await new WebClient().DownloadStringTaskAsync(url))["predictions"].FirstOrDefault();

				return first != null && await SetAddress(pAddress, (string)first["reference"]);
			}
			catch (Exception e)
			{
				Application.LogIt(e.Message);
				return false;
			}
		}
	}
}
