using System;
using LanvoDex;
using Passenger;
using Passenger.Enums;
using Passenger.Utils;

namespace TalraTix
{
	/// <summary>
	/// What the device tells the server at start; the answer is the DeviceLoginResult.
	/// </summary>
	public class DeviceLogin
	{
		static Application mPulseFor;

		public string AppVersion { get; set; }
		public string CarrierName { get; set; }
		public string Phone { get; set; }
		public string PassengerCell { get; set; }
		public string Manufacturer { get; set; }
		public string Model { get; set; }
		public string OSVersion { get; set; }
		public int ScreenHeight { get; set; }
		public int ScreenWidth { get; set; }
		public string SerialNo { get; set; }
		public string Promo { get; set; }
		public string PushMessageRegistrationID { get; set; }
		public string EMail { get; set; }

		/// <summary>
		/// Registers the device. On success the result becomes AppInfo.MyDevice, the server clock
		/// offset and the saved profile are loaded, the pulse poll starts and the home map (after
		/// the tour on a first run) is shown.
		/// </summary>
		public async void DoLogin()
		{
			// On later runs the cell and e-mail come from the device file that the first run saved.
			if (StringUtils.IsNullOrEmpty(PhoneInfo.PassengerCell) && Application.CurrentFileInfo != null)
				PhoneInfo.PassengerCell = PassengerCell = Application.CurrentFileInfo.PassengerCell;
			if (StringUtils.IsNullOrEmpty(PhoneInfo.EMail) && Application.CurrentFileInfo != null)
				PhoneInfo.EMail = EMail = Application.CurrentFileInfo.EMail;

			DeviceLoginResult result = await RideService.PostAsync<DeviceLoginResult>("Device", "Login", this);

			RideService.OnUiThread(result, result == null ? null : result.ErrorMsg, () =>
			{
				AppInfo.MyDevice = result;
				AppInfo.ServerTimeOffset = result.ServerTime - (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
				Application.IsAppStartingUp = false;

				Application.LoadProfile();
				AppInfo.SetFlurryUserID();

				// One pulse timer per app instance, started by its first login.
				if (mPulseFor != Application.MyApplication)
				{
					mPulseFor = Application.MyApplication;
					Application.MyApplication.InitPulseTimer();
				}

				AppInfo.CurrentStep = Application.CurrentFileInfo != null && Application.CurrentFileInfo.TourDisplayed ? PassengerStep.SelectDriverMap : PassengerStep.TourSelectDriverMap;
				Application.DisplayStep();
			});
		}
	}
}
