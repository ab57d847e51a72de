using System.Collections.Generic;
using Passenger;
using Passenger.Enums;
using Passenger.Utils;

namespace TalraTix
{
	/// <summary>
	/// The account the app is built for (its name, phone, price list and booking flags).
	/// </summary>
	public class RideAccount
	{
		public class PriceItem
		{
			public string Category { get; set; }
			public string Pricing { get; set; }
		}

		public string AccountNo { get; set; }
		public string Name { get; set; }
		public string AccountPhoneNo { get; set; }
		public bool DropOffRequired { get; set; }
		public bool NoCreditCard { get; set; }
		public bool SkipCreditCard { get; set; }
		public int MinServicePercent { get; set; }
		public List<PriceItem> PriceList { get; set; }
		public string ErrorMsg { get; set; }

		public RideAccount()
		{
			PriceList = new List<PriceItem>();
		}

		/// <summary>
		/// Loads the account into this object. On a first run (pAskForPromo) the new passenger
		/// screen follows, which asks for the phone, e-mail and referral code.
		/// </summary>
		public async void GetAccount(bool pAskForPromo)
		{
			AccountNo = Application.AccountNo;

			string content = "";
			try
			{
				content = await AppInfo.TeldaTiaWebRequestAsync("Account", "GetAccount", Newtonsoft.Json.JsonConvert.SerializeObject(this));
			}
			catch (System.Exception e)
			{
				Application.LogIt(e.Message);
			}

			RideAccount account = RideService.Read<RideAccount>(content);
			if (account != null && string.IsNullOrEmpty(account.ErrorMsg))
				RideService.Populate(content, this);

			// A notification that started the app names the account, so it is handled now.
			Application.MyApplication.RunOnUiThread(Application.MyApplication.ProcessIntent);

			if (!pAskForPromo)
				return;

			RideService.OnUiThread(account, account == null ? null : account.ErrorMsg, () =>
			{
				AppInfo.CurrentStep = PassengerStep.NewPassenger;
				Application.DisplayStep();
			});
		}
	}
}
