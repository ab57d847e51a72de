/*
 * Runs the passenger app's screen flow as a state machine keyed on AppInfo.CurrentStep.
 * EntryPointAsync is called when a screen closes; pOkPressed tells it whether the user confirmed
 * or cancelled. It updates the reservation, profile or feedback for that step, picks the next
 * step, and then calls Application.DisplayStep unless the step returned early or handed off to an
 * address update. DisplayStep maps the current step to a form and shows it, sometimes rewriting
 * the step or loading drivers first.
 */
using Passenger.Forms;
using Passenger.Utils;
using RestSharp;
using TalraTix;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Passenger.Views;
using Newtonsoft.Json;
using LanvoDex;
using Android.Widget;
using Passenger.Enums;

namespace Passenger.Navigation
{
	public class PassengerProcess
	{
		/// <summary>
		/// The step is read before any change, so each case handles the screen that just closed,
		/// and then sets CurrentStep to the screen to show next.
		/// </summary>
		internal async static void EntryPointAsync (bool pOkPressed)
		{
			// Address steps clear this and leave displaying to the address-setting call. Every
			// other case that breaks shows the new step at the end.
			bool displayStep = true;

			switch (AppInfo.CurrentStep) {
			case PassengerStep.PricingInfo:
				if (!pOkPressed) {
					AppInfo.ReturnToPreviousStep ();
				}
				break;
			case PassengerStep.CardDeclined:
				// A declined card pushes a status update for the profile synchronously, then
				// restarts the flow from Splash.
				Application.MyProfile.UpdateReservationStatusSync ("STATUS|DRIVER_SELECT");
				AppInfo.CurrentStep = PassengerStep.Splash;
				break;
			case PassengerStep.CreditCardList:
				if (!pOkPressed) {
					AppInfo.ReturnToPreviousStep ();
				}
				break;
			case PassengerStep.ConfirmPickUp:
				if (!pOkPressed) {
					// Cancelling confirmation throws away the reservation by replacing it with a
					// new one, so the map starts with no route.
					Application.CurrentReservation = new RideReservation ();
					AppInfo.CurrentStep = PassengerStep.SelectDriverMap;
				}
				break;
			case PassengerStep.DropOffAddress:
				if (pOkPressed) {
					Application.ShowPleaseWait ();
					await Application.CurrentReservation
						.SetDropOffAddress (EnterAddress.Value);
					displayStep = false;
				} else {
					AppInfo.CurrentStep = PassengerStep.ConfirmPickUp;
				}
				break;
			case PassengerStep.CreditCard:
			// These steps return before the display call, so the step stays the same and no new
			// form is shown.
			case PassengerStep.DriverEnRoute:
			case PassengerStep.RateRide:
				return;
			case PassengerStep.RequestRide:
				if (!pOkPressed) {
					AppInfo.CurrentStep = PassengerStep.SelectDriverMap;
				}
				break;
			case PassengerStep.Profile:
				if (!pOkPressed) {
					AppInfo.CurrentStep = PassengerStep.SelectDriverMap;
				}
				break;
			case PassengerStep.Login:
				if (!pOkPressed) {
					AppInfo.ReturnToPreviousStep ();
				}
				break;
			case PassengerStep.ReferDriver:
				if (!pOkPressed) {
					AppInfo.ReturnToPreviousStep ();
				}
				break;
			case PassengerStep.PickUpNotes:
				if (pOkPressed) {
					// Notes are saved only on OK. Either way the flow returns to ConfirmPickUp.
					Application.CurrentReservation.Notes = Notes.Value;
				}
				AppInfo.CurrentStep = PassengerStep.ConfirmPickUp;
				break;
			case PassengerStep.SelectDriverMap:
				if (pOkPressed) {
					AppInfo.CurrentStep = PassengerStep.ConfirmPickUp;
				} else if (Application.MyProfile.PassengerID == 10658) {
					AppInfo.CurrentStep = PassengerStep.EndApp;
				}
				break;
			case PassengerStep.NoCarsAvail:
				AppInfo.CurrentStep = PassengerStep.SelectDriverMap;
				break;
			case PassengerStep.Tour:
				// NextStep is compared with the enum's default value to tell whether another step
				// was queued after the tour.
				if (AppInfo.NextStep != default(PassengerStep)) {
					AppInfo.SetCurrentStepFromNextStep ();
				} else {
					AppInfo.CurrentStep = PassengerStep.SelectDriverMap;
				}
				break;
			case PassengerStep.PickUpAddress:
				if (pOkPressed) {
					Application.ShowPleaseWait ();
					// This call is not awaited. The method goes on at once with display
					// suppressed.
					Application.CurrentReservation
						.SetPickUpAddress (EnterAddress.Value);
					displayStep = false;
				} else {
					// Cancel jumps to NextStep as it stands, even if nothing was queued.
					AppInfo.CurrentStep = AppInfo.NextStep;
				}
				break;
			case PassengerStep.AppStartUp:
				AppInfo.CurrentStep = PassengerStep.SelectDriverMap;
				break;
			case PassengerStep.TourSelectDriverMap:
				AppInfo.CurrentStep = PassengerStep.SelectDriverMap;
				break;
			case PassengerStep.NewPassenger:
				break;
			case PassengerStep.ChangeDriver:
				// A null selection means no particular driver: ID 0, a generic name and an empty
				// fleet.
				if (DriverSelectAdapter.SelectedDriver != null) {
					Application.CurrentReservation.DriverID = DriverSelectAdapter.SelectedDriver.DriverID;
					Application.CurrentReservation.Driver.DriverName = DriverSelectAdapter.SelectedDriver.DriverName;
					Application.CurrentReservation.FleetName = DriverSelectAdapter.SelectedDriver.Fleet;
				} else {
					Application.CurrentReservation.DriverID = 0;
					Application.CurrentReservation.Driver.DriverName = "Any Cab";
					Application.CurrentReservation.FleetName = "";
				}
				// Copies the ID onto Driver so it matches the reservation in both branches.
				Application.CurrentReservation.Driver.DriverID = Application.CurrentReservation.DriverID;
				AppInfo.CurrentStep = PassengerStep.ConfirmPickUp;
				break;
			case PassengerStep.EndApp:
				Application.MyApplication.EndApp ();
				break;
			case PassengerStep.Feedback:
				// The previous step is restored first, so it comes back whether or not feedback is
				// sent. Feedback is sent only on OK with non-empty text.
				AppInfo.ReturnToPreviousStep ();
				if (pOkPressed && LanvoDex.StringUtils.IsNullOrEmpty (Notes.Value) == false) {
					Application.LogEvent ("PassengerFeedback");
					var feedback = new SupportFeedback ();
					feedback.Feedback = Notes.Value;
					feedback.SendFeedback ();
				}
				break;
			case PassengerStep.SelectDriver:
				if (pOkPressed) {
					// Same choice as ChangeDriver, but on OK the flow goes on to the pickup
					// address instead of confirmation.
					if (DriverSelectAdapter.SelectedDriver != null) {
						Application.CurrentReservation.DriverID = DriverSelectAdapter.SelectedDriver.DriverID;
						Application.CurrentReservation.Driver.DriverID = Application.CurrentReservation.DriverID;
						Application.CurrentReservation.Driver.DriverName = DriverSelectAdapter.SelectedDriver.DriverName;
						Application.CurrentReservation.FleetName = DriverSelectAdapter.SelectedDriver.Fleet;
					} else {
						Application.CurrentReservation.DriverID = 0;
						Application.CurrentReservation.Driver.DriverID = 0;
						Application.CurrentReservation.Driver.DriverName = "GalriRio";
						Application.CurrentReservation.FleetName = "";
					}
					AppInfo.CurrentStep = PassengerStep.PickUpAddress;
				} else {
					AppInfo.CurrentStep = PassengerStep.SelectDriverMap;
				}
				break;
			default:
				// For a step with no case, OK throws and names the step. Cancel logs the step and
				// goes back.
				if (pOkPressed) {
					throw new Exception (string.Format ("Credit card was declined. Address: {0}", AppInfo.CurrentStep.ToString ()));
				}
				Console.WriteLine ("Credit card was declined. Address: {0}", AppInfo.CurrentStep);
				AppInfo.ReturnToPreviousStep ();
				break;
			}

			if (displayStep) {
				Application.DisplayStep ();
			}
		}

		/// <summary>
		/// Each case shows one form and returns. A step with no case shows nothing and leaves the
		/// step as it is.
		/// </summary>
		internal static void DisplayStep ()
		{
			// Forces a full garbage collection on every screen change, before the next form is
			// built.
			GC.Collect ();

			switch (AppInfo.CurrentStep) {
			case PassengerStep.CardDeclined:
				new MessageForm ("Credit Card Decline", "Your credit card was declined. Please enter another.").Show (true);
				return;
			case PassengerStep.ReferDriver:
				new ReferDriver ().Show ();
				return;
			case PassengerStep.PickUpAddress:
			case PassengerStep.DropOffAddress:
				new EnterAddress ().Show ();
				return;
			case PassengerStep.OnLaunchNoCarsAvail:
				// The step is rewritten so that closing this form goes through the SelectDriver
				// case in EntryPointAsync. The driver list starts empty.
				AppInfo.CurrentStep = PassengerStep.SelectDriver;
				new SelectDriver (new List<RideDriver> ()).Show ();
				return;
			case PassengerStep.Splash:
				new Splash ().Show ();
				return;
			case PassengerStep.EndApp:
				Application.MyApplication.EndApp ();
				return;
			case PassengerStep.AdminMenu:
				new AdminMenu ().Show ();
				return;
			case PassengerStep.CreditCard:
				new CreditCard ().Show ();
				return;
			case PassengerStep.PickUpNotes:
				new Notes ().Show (Application.CurrentReservation.Notes);
				return;
			case PassengerStep.DriverCancelled:
				new DriverCancelled ().Show (Application.CurrentReservation.Driver);
				return;
			case PassengerStep.SelectDriverMap:
				// The drivers container is created lazily, so the map always gets a container.
				if (Application.CurrentDrivers == null) {
					Application.CurrentDrivers = new DriversContainer ();
				}
				new SelectDriverMap (Application.CurrentDrivers.LocalDrivers).Show ();
				return;
			case PassengerStep.ChargeCard:
			case PassengerStep.DriverEnRoute:
				if (Application.MyApplication.MyMap == null) {
					Application.MyApplication.MyMap = new Map ();
				}
				Application.MyApplication.MyMap.Show ();
				return;
			case PassengerStep.ConfirmPickUp:
				// Confirmation needs at least one route address. Without one the step falls back
				// to the map and recurses once; the recursion ends because the SelectDriverMap
				// case returns directly.
				if (Application.CurrentReservation.RouteAddresses == null || Application.CurrentReservation.RouteAddresses.Count == 0) {
					AppInfo.CurrentStep = PassengerStep.SelectDriverMap;
					DisplayStep ();
				} else {
					new ConfirmRide ().Show ();
				}
				return;
			case PassengerStep.NoCarsAvail:
				new NoCarsAvailable ().Show ();
				return;
			case PassengerStep.SelectDriver:
				if (Application.CurrentDrivers == null) {
					Application.CurrentDrivers = new DriversContainer ();
				}
				if (Application.CurrentDrivers.LocalDrivers != null) {
					// Sorts drivers nearest first: MinsAway values 7, 2, 5 become 2, 5, 7. A null
					// list is passed on unsorted.
					Application.CurrentDrivers.LocalDrivers = Application.CurrentDrivers.LocalDrivers
						.OrderBy (c => c.MinsAway).ToList ();
				}
				new SelectDriver (Application.CurrentDrivers.LocalDrivers).Show ();
				return;
			case PassengerStep.PricingInfo:
				new PricingInfo ().Show ();
				return;
			case PassengerStep.Profile:
				new Profile ().Show ();
				return;
			case PassengerStep.Feedback:
				new Notes ().Show (Application.CurrentReservation.Notes, "Leave any other feedback here.");
				return;
			case PassengerStep.Login:
				new LoginForm ().Show ();
				return;
			case PassengerStep.NewPassenger:
				new NewPassenger ().Show ();
				return;
			case PassengerStep.RatingSubmitted:
				new RatingSubmitted ().Show ();
				return;
			case PassengerStep.MapTeldaTiaDrivers:
				new WebViewForm (AppInfo.MyDevice.NationalNetworkUrl).Show (false);
				return;
			case PassengerStep.ChangeDriver:
				Application.ShowPleaseWait ();
				// Drivers are looked up off the UI thread. The pickup coordinates are copied into
				// CurrentAddress first, so the search centres on the pickup point. The form is
				// shown and the wait overlay hidden through RunOnUiThread, because Android views
				// are touched only on the UI thread.
				new Thread (new ThreadStart (async () => {
					var addr = Application.CurrentReservation.PickUpAddress;

					if (addr != null) {
						Application.CurrentAddress.Latitude = addr.Latitude;
						Application.CurrentAddress.Longitude = addr.Longitude;
						// A null street becomes an empty string.
						Application.CurrentAddress.Address = addr.Street ?? "";
					}

					Application.CurrentDrivers = await Application.CurrentAddress.GetNearByDriversSync ();

					AppInfo.UpdateDriverTime ();

					Application.MyApplication.RunOnUiThread (() => {
						new SelectDriver (Application.CurrentDrivers.LocalDrivers).Show ();
						Application.HidePleaseWait ();
					});
				})).Start ();
				return;
			case PassengerStep.CreditCardList:
				// The new list form is stored on MyApplication, replacing any earlier instance,
				// before it is shown.
				Application.MyApplication.CreditCardListView = new CreditCardList ();
				Application.MyApplication.CreditCardListView.Show ();
				return;
			case PassengerStep.RateRide:
				// Hides any wait overlay left over from earlier steps before showing the rating
				// form.
				Application.HidePleaseWait ();
				new RateRide ().Show ();
				return;
			case PassengerStep.RequestRide:
				Application.MyApplication.RequestRideView = new RequestRide ();
				Application.MyApplication.RequestRideView.Show ();
				return;
			case PassengerStep.Tour:
			case PassengerStep.TourSelectDriverMap:
				// Both tour steps show the same form. EntryPointAsync tells them apart when the
				// form closes.
				new Tour ().Show ();
				return;
			}
		}
	}
}
