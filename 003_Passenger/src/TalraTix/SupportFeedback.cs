using Passenger;
using Passenger.Utils;

namespace TalraTix
{
	/// <summary>
	/// Feedback the passenger sends to support.
	/// </summary>
	public class SupportFeedback
	{
		public string Feedback { get; set; }
		public string ErrorMsg { get; set; }

		/// <summary>
		/// Callers cannot await this; the outcome goes through RideService.OnUiThread.
		/// </summary>
		public async void SendFeedback()
		{
			SupportFeedback answer = await RideService.PostAsync<SupportFeedback>("Support", string.Format("SendFeedback/{0}/{1}", AppInfo.MyDevice.DeviceID, Application.MyProfile.PassengerToken), this);

			// A null answer passes a null error message.
			RideService.OnUiThread(answer, answer == null ? null : answer.ErrorMsg, null);
		}
	}
}
