using System;
using System.Collections.Generic;
using System.Linq;

namespace TalraTix
{
	/// <summary>
	/// Device login result.
	/// </summary>
	public class DeviceLoginResult
	{
		public class SettingItem{
			public string Name { get; set; }
			public string Value { get; set; }

		}
		private long _deviceID;
		private bool _freeze;
		/// <summary>
		/// Gets or sets the device identifier.
		/// </summary>
		/// <value>The device identifier.</value>
		public long DeviceID {
			get
			{ 
				return _deviceID;
			}
			set
			{ 
				_deviceID = value;
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="TalraTix.DeviceLoginResult"/> is freeze.
		/// </summary>
		/// <value><c>true</c> if freeze; otherwise, <c>false</c>.</value>
		public bool Freeze {
			get
			{ 
				return _freeze;
			}
			set
			{ 
				_freeze = value;
			}
		}
		private decimal _startingFare;
		/// <summary>
		/// Gets or sets the starting fare.
		/// </summary>
		/// <value>The starting fare.</value>
		public decimal StartingFare {
			get
			{ 
				return _startingFare;
			}
			set
			{ 
				_startingFare = value;
			}
		}
		private decimal _chargeMaxAmount;
		/// <summary>
		/// Gets or sets the charge max amount.
		/// </summary>
		/// <value>The charge max amount.</value>
		public decimal ChargeMaxAmount {
			get
			{ 
				return _chargeMaxAmount;
			}
			set
			{ 
				_chargeMaxAmount = value;
			}
		}
		private decimal _maxTip;
		public decimal MaxTip {
			get
			{ 
				return _maxTip;
			}
			set
			{ 
				_maxTip = value;
			}
		}

		private List<MelvaVoFee> _tpFeesList;
		public List<MelvaVoFee> TPFeesList
		{
			get
			{ 
				return _tpFeesList;
			}
			set
			{ 
				_tpFeesList = value;
			}
		}

		/// <summary>
		/// Returns the fee of the first band whose StartAmount..EndAmount range, inclusive at both
		/// ends, holds the amount. If no band matches, it returns the last band's fee. An empty
		/// list gives 0.
		/// </summary>
		public decimal GetMelvaVoFee(decimal pAmount)
		{
			decimal _result = new decimal(0);
			if (TPFeesList!=null && TPFeesList.Count > 0)
			{
				try
				{
					// When no band matches, FirstOrDefault yields null and reading Fee throws. The
					// catch swallows that, so _result stays 0 and the fallback below applies.
					// Where bands overlap, the earlier one in list order wins.
					_result = TPFeesList.Where(p=> pAmount >= p.StartAmount && pAmount <= p.EndAmount).FirstOrDefault().Fee;
				}
				catch (Exception){
					
				}
				// Only when no band matches does the last band's fee apply; a matching band whose Fee
				// is 0 gives 0. Example: bands 0–10 with fee 1 and 10.01–20 with fee 2 give 2 for
				// 15, and also 2 for 50.
				if (!TPFeesList.Any(p=> pAmount >= p.StartAmount && pAmount <= p.EndAmount))
				{
					_result = TPFeesList.Last().Fee;
				}

			}
			else if (TPFeesList == null){
				// A null list is replaced with an empty one, so later reads of TPFeesList see a
				// list rather than null. This call still returns 0.
				TPFeesList = new List<MelvaVoFee>();
			}
			return _result;
		}
		private double _minAppVersion;
		/// <summary>
		/// Gets or sets the minimum application version.
		/// </summary>
		/// <value>The minimum application version.</value>
		public double MinAppVersion {
			get
			{ 
				return _minAppVersion;
			}
			set
			{ 
				_minAppVersion = value;
			}
		}
		private double _latestAppVersion;
		/// <summary>
		/// Gets or sets the latest application version.
		/// </summary>
		/// <value>The latest application version.</value>
		public double LatestAppVersion {
			get
			{ 
				return _latestAppVersion;
			}
			set
			{ 
				_latestAppVersion = value;
			}
		}
		private double _serverTime;
		/// <summary>
		/// Gets or sets the server time.
		/// </summary>
		/// <value>The server time.</value>
		public double ServerTime {
			get
			{ 
				return _serverTime;
			}
			set
			{ 
				_serverTime = value;
			}
		}
		private DriversContainer _drivers;
		/// <summary>
		/// Gets or sets the user drivers.
		/// </summary>
		/// <value>The user drivers.</value>
		public DriversContainer Drivers {
			get
			{ 
				return _drivers;
			}
			set
			{ 
				_drivers = value;
			}
		}
		private RidePassenger _ridePassenger;
		/// <summary>
		/// Gets or sets the ride that is in progress.
		/// </summary>
		/// <value>The ride passenger.</value>
		public RidePassenger RidePassenger {
			get
			{ 
				return _ridePassenger;
			}
			set
			{ 
				_ridePassenger = value;
			}
		}
		private List<SettingItem> _settings;
		/// <summary>
		/// Gets or sets the settings.
		/// </summary>
		/// <value>The settings.</value>
		public List<SettingItem> Settings     {
			get {
				return _settings;
			}
			set {
				_settings = value;
			}
		}

		public int ServiceTipMaxPct {
			get
			{ 
				int result = 100;
				if (Settings != null) {
					// Names are matched case-insensitively and the first match wins. A null Name
					// in the list throws before any later item is checked.
					DeviceLoginResult.SettingItem item = Settings.FirstOrDefault (p => p.Name.Equals ("TipPercentMax", StringComparison.OrdinalIgnoreCase));
					if (item != null) {
						// Convert.ToInt32 turns a null Value into 0, which the check below maps to
						// 100. Non-numeric text throws FormatException out of the getter.
						result = Convert.ToInt32 (item.Value);
					}
				}

				// Zero, whether configured or from a null Value, is treated as unset, giving 100.
				if (result == 0)
					result = 100;

				return result;
			}
		}

		public int ServiceTipPct {
			get
			{ 
				// Unlike the maximum, a configured 0 is returned as 0 here, and 20 applies only
				// when the setting is absent.
				int result = 20;
				if (Settings != null) {
					DeviceLoginResult.SettingItem item = Settings.FirstOrDefault (p => p.Name.Equals ("TipPercent", StringComparison.OrdinalIgnoreCase));
					if (item != null) {
						result = Convert.ToInt32 (item.Value);
					}
				}

				return result;
			}
		}

		public int ServiceTipMinPct {
			get
			{ 
				// Defaults to 10 when the setting is absent. A configured 0 is kept, and nothing
				// checks it against ServiceTipMaxPct.
				int result = 10;
				if (Settings != null) {
					DeviceLoginResult.SettingItem item = Settings.FirstOrDefault (p => p.Name.Equals ("TipPercentMin", StringComparison.OrdinalIgnoreCase));
					if (item != null) {
						result = Convert.ToInt32 (item.Value);
					}
				}

				return result;
			}
		}

		/// <summary>
		/// Gets the admin code.
		/// </summary>
		/// <value>The admin code.</value>
		public string AdminCode     {
			get {
				// Returns an empty string, never null, when Settings or the entry is absent. A
				// present entry with a null Value still returns null.
				string result = "";
				if (Settings != null) {
					DeviceLoginResult.SettingItem item = Settings.FirstOrDefault (p => p.Name.Equals ("AdminCode", StringComparison.OrdinalIgnoreCase));
					if (item != null) {
						result = item.Value;
					}
				}


				return result;
			}
		}

		public string NationalNetworkUrl {
			get {
				string result = "";
				if (Settings != null) {
					DeviceLoginResult.SettingItem item = Settings.FirstOrDefault (p => p.Name.Equals ("NationalNetworkUrl", StringComparison.OrdinalIgnoreCase));
					if (item != null) {
						result = item.Value;
					}
				}

				return result;
			}
		}

		private int _errorNo;
		public int ErrorNo {
			get
			{ 
				return _errorNo;
			}
			set
			{ 
				_errorNo = value;
			}
		}
		private string _errorMsg;
		public string ErrorMsg {
			get
			{ 
				return _errorMsg;
			}
			set
			{ 
				_errorMsg = value;
			}
		}

		public string RateAppMsg {
			get
			{ 
				string result = "";
				if (Settings != null) {
					DeviceLoginResult.SettingItem item = Settings.FirstOrDefault (p => p.Name.Equals ("Rate_App_Request_Message", StringComparison.OrdinalIgnoreCase));
					if (item != null) {
						result = item.Value;
					}
				}


				return result;
			}
		}

		public string PassDislikeFeedbackMessage
		{
			get {
				string result = "";
				if (Settings != null) {
					DeviceLoginResult.SettingItem item = Settings.FirstOrDefault (p => p.Name.Equals ("PassDislikeFeedbackMessage", StringComparison.OrdinalIgnoreCase));
					if (item != null) {
						result = item.Value;
					}
				}


				return result;
			}
		}

	}
}
