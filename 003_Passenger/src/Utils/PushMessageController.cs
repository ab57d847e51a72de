/*
 * Turns a push-message code into a change of screen or data in the passenger app. Callers set
 * AlertCode, then call ProcessAlert. It queues work on the UI thread that stops and clears the
 * shared map, refreshes reservations, or sets AppInfo.CurrentStep and calls
 * Application.DisplayStep.
 */
using Passenger.Enums;
using Passenger.Forms;

namespace Passenger.Utils
{
	public class PushMessageController
	{
		/// <summary>
		/// Selects the branch in ProcessAlert; NotSet and any code not listed there leave the
		/// screen unchanged.
		/// </summary>
		public PushMessageCodes AlertCode { get; set; }
		public string Alert { get; set; }
		public string Sound { get; set; }
		public string MessageDate { get; set; }

		public bool ProcessAlert()
		{
			bool processed = true;

			// processed is cleared only inside this action, so a false return for an unhandled
			// code depends on the action having run before the method returns.
			Application.MyApplication.RunOnUiThread (() => {
					switch (AlertCode) {
					// The map's timer is stopped before its reference is cleared, and the same
					// pair of steps comes before each later move away from the map.
					case PushMessageCodes.NewRide:
						if(Application.MyApplication.MyMap != null)
						{
							Application.MyApplication.MyMap.StopTimer();
							Application.MyApplication.MyMap = null;
						}
						AppInfo.CurrentStep = PassengerStep.RequestRide;
						Application.DisplayStep();
						break;
					// Shows a wait indicator and fetches reservations for this code; this branch
					// neither changes the step nor touches the map.
					case PushMessageCodes.DriverEnRoute:
						Application.ShowPleaseWait ();
						Application.MyProfile.GetReservationsByAlertCode(AlertCode);
						break;
					// Like DriverArrived and RideInProgress: with a map open, reservations are
					// fetched and the page is refreshed in place; without one, the app goes to the
					// DriverEnRoute step.
					case PushMessageCodes.ChargingCard:
						if(Application.MyApplication.MyMap != null)
						{
							Application.MyProfile.GetReservationsByAlertCodeSync(AlertCode);
							Application.MyApplication.MyMap.UpdatePage ();
						}
						else
						{
							AppInfo.CurrentStep = PassengerStep.DriverEnRoute;
							Application.DisplayStep ();
						}
						break;
					case PushMessageCodes.DriverArrived:
						if(Application.MyApplication.MyMap != null)
						{
							Application.MyProfile.GetReservationsByAlertCodeSync(AlertCode);
							Application.MyApplication.MyMap.UpdatePage ();
						}
						else
						{
							AppInfo.CurrentStep = PassengerStep.DriverEnRoute;
							Application.DisplayStep ();
						}
						break;
					case PushMessageCodes.RideInProgress:
						if(Application.MyApplication.MyMap != null)
						{
							Application.MyProfile.GetReservationsByAlertCodeSync(AlertCode);
							Application.MyApplication.MyMap.UpdatePage ();
						}
						else
						{
							AppInfo.CurrentStep = PassengerStep.DriverEnRoute;
							Application.DisplayStep ();
						}
						break;
					case PushMessageCodes.RideComplete:
					case PushMessageCodes.RateRide:
						// Fetches the reservation once when it carries no fare yet, so the rating
						// step shows the amount the server has.
						if(Application.CurrentReservation.RideEndedFare == 0)
						{
							Application.ShowPleaseWait ();
							Application.MyProfile.GetReservationsByAlertCodeSync(AlertCode);
						}
						if(Application.MyApplication.MyMap != null)
						{
							Application.MyApplication.MyMap.StopTimer();
							Application.MyApplication.MyMap = null;
						}
						AppInfo.CurrentStep = PassengerStep.RateRide;
						Application.DisplayStep ();
						break;
					case PushMessageCodes.PassCancelled:
						if(Application.MyApplication.MyMap != null)
						{
							Application.MyApplication.MyMap.StopTimer();
							Application.MyApplication.MyMap = null;
						}
						AppInfo.CurrentStep = PassengerStep.Splash;
						Application.DisplayStep ();
						break;

					case PushMessageCodes.DriverCancelled:
						// Closes the driver-arrived display through the static Map call before the
						// map instance is torn down.
						Map.DismissDriverArrived ();
						if (Application.MyApplication.MyMap != null) {
							Application.MyApplication.MyMap.StopTimer ();
							Application.MyApplication.MyMap = null;
						}
						AppInfo.CurrentStep = PassengerStep.DriverCancelled;
						Application.DisplayStep ();
						break;
					case PushMessageCodes.NoCarsAvail:
						// Closes the request-ride view only if one exists, then shows the no-cars
						// step.
						if(Application.MyApplication.RequestRideView != null)
						{
							Application.MyApplication.RequestRideView.Dismiss();
						}
						AppInfo.CurrentStep = PassengerStep.NoCarsAvail;
						Application.DisplayStep ();
						break;

					case PushMessageCodes.NotSet:
					default:
						processed = false;
						break;
					}
				}
			);

			return processed;
		}
	}
}
