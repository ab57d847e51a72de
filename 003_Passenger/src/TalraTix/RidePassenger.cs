using System.Collections.Generic;
using System.Linq;
using LanvoDex;
using Passenger;
using Passenger.Enums;
using Passenger.Utils;
using RestSharp;

namespace TalraTix
{
	/// <summary>
	/// The passenger's account with cards, coupons and reservations, and the server calls made for
	/// it. Calls about a signed-in passenger name it by PassengerToken after the request name.
	/// </summary>
	public class RidePassenger
	{
		public long PassengerID { get; set; }
		public string PassengerToken { get; set; }
		public string AccountNo { get; set; }
		public string Name { get; set; }
		public string Email { get; set; }
		public string LoginPhone { get; set; }
		public string Password { get; set; }
		public long CustomerDeviceID { get; set; }
		public bool IsDemoAccount { get; set; }
		public bool TestMode { get; set; }
		public List<RidePhone> PhoneList { get; set; }
		public List<RideCard> CardList { get; set; }
		public List<RideCoupon> PassengerCoupons { get; set; }
		public List<RideReservation> ReservationList { get; set; }
		public string ErrorMsg { get; set; }

		public RidePassenger()
		{
			CardList = new List<RideCard>();
			PassengerCoupons = new List<RideCoupon>();
		}

		string Request(string pName)
		{
			return pName + "/" + PassengerToken;
		}

		#region account

		public async void CreateAccount()
		{
			AccountNo = Application.AccountNo;
			SignedIn(await RideService.PostAsync<RidePassenger>("Passenger", "CreateAccount", this));
		}

		public async void SignIn()
		{
			AccountNo = Application.AccountNo;
			SignedIn(await RideService.PostAsync<RidePassenger>("Passenger", "SignIn", this));
		}

		/// <summary>
		/// The answer becomes the profile and is saved; then the step that sent the rider to sign in
		/// is shown again.
		/// </summary>
		void SignedIn(RidePassenger pAnswer)
		{
			RideService.OnUiThread(pAnswer, pAnswer == null ? null : pAnswer.ErrorMsg, () =>
			{
				pAnswer.Password = Password;
				pAnswer.CustomerDeviceID = AppInfo.MyDevice.DeviceID;
				Application.MyProfile = pAnswer;
				Application.SaveProfile();
				AppInfo.SetFlurryUserID();

				if (AppInfo.ForceReturnToStep != PassengerStep.NoAction)
				{
					AppInfo.CurrentStep = AppInfo.ForceReturnToStep;
					AppInfo.ForceReturnToStep = PassengerStep.NoAction;
				}
				else if (AppInfo.NextStep != PassengerStep.NoAction)
					AppInfo.SetCurrentStepFromNextStep();
				else
					AppInfo.CurrentStep = PassengerStep.SelectDriverMap;

				Application.DisplayStep();
			});
		}

		public async void SendPassword()
		{
			AccountNo = Application.AccountNo;
			RidePassenger answer = await RideService.PostAsync<RidePassenger>("Passenger", "SendPassword", this);

			RideService.OnUiThread(answer, answer == null ? null : answer.ErrorMsg, () =>
				Application.DisplayAlertMessage("Forgot Password", string.Format("Your password has been sent to {0}.", LoginPhone)));
		}

		public IRestResponse<RidePassenger> UpdateAccount()
		{
			return RideService.Execute<RidePassenger>("Passenger", Request("UpdateAccount"), this);
		}

		/// <summary>
		/// Never null: a failure comes back in ErrorMsg.
		/// </summary>
		public RidePassenger UpdatePassword(ChangePassword pChange)
		{
			return RideService.Post<RidePassenger>("Passenger", Request("UpdatePassword"), pChange) ?? new RidePassenger { ErrorMsg = RideService.NoAnswer };
		}

		public async void InviteDriver(string pDriverCell)
		{
			DriverInvitationResults answer = await RideService.PostAsync<DriverInvitationResults>("Passenger", Request("InviteDriver"), pDriverCell);

			RideService.OnUiThread(answer, answer == null ? null : answer.ErrorMsg, () =>
			{
				Application.DisplayAlertMessage("Refer A Driver", string.Format("Your invitation was sent to {0}.", pDriverCell));
				Application.ProcessStep(false);
			});
		}

		#endregion

		#region cards

		public RideCard GetDefaultCard()
		{
			return CardList == null ? null : CardList.FirstOrDefault(c => c.IsDefault) ?? CardList.FirstOrDefault();
		}

		public string CardTextToDisplay(string pCardToken)
		{
			RideCard card = CardList == null ? null : CardList.FirstOrDefault(c => c.CardToken == pCardToken);
			return card == null ? "" : card.CardNumberDisplay;
		}

		public string GetCardNo()
		{
			RideCard card = GetDefaultCard();
			return card == null ? "" : card.CardNumberDisplay;
		}

		/// <summary>
		/// Saves the card (new without a token); the answer's card list replaces the profile's and
		/// the card list (or the step before the card form) is shown.
		/// </summary>
		public async void AddAndUpdateCards(RideCard pCard)
		{
			CardsChanged(await RideService.PostAsync<RidePassenger>("Passenger", Request("AddAndUpdateCards"), pCard));
		}

		/// <summary>
		/// Same call made synchronously; the caller reads the answer.
		/// </summary>
		public IRestResponse AddAndUpdateCards(RideCard pCard, bool pWait)
		{
			return RideService.Post("Passenger", Request("AddAndUpdateCards"), pCard);
		}

		public async void DeleteCard(RideCard pCard)
		{
			CardsChanged(await RideService.PostAsync<RidePassenger>("Passenger", Request("DeleteCard"), pCard));
		}

		static void CardsChanged(RidePassenger pAnswer)
		{
			RideService.OnUiThread(pAnswer, pAnswer == null ? null : pAnswer.ErrorMsg, () =>
			{
				Application.MyProfile.CardList = pAnswer.CardList;
				Application.SaveProfile();

				if (AppInfo.CurrentStep == PassengerStep.CreditCard)
					AppInfo.ReturnToPreviousStep();

				// SelectCard stays set after it closes: it is the one shown only over the ride's confirmation.
				if (Application.MyApplication.SelectCardView != null && AppInfo.CurrentStep == PassengerStep.ConfirmPickUp)
					Application.MyApplication.SelectCardView.InitData();
				else
					Application.DisplayStep();
			});
		}

		#endregion

		#region reservations

		/// <summary>
		/// Books the ride; the answer becomes the current reservation and its alert (a new ride)
		/// shows the request countdown.
		/// </summary>
		public async void AddReservation(RideReservation pReservation)
		{
			RideReservation answer = await RideService.PostAsync<RideReservation>("Passenger", Request("AddReservation"), pReservation);

			RideService.OnUiThread(answer, answer == null ? null : answer.ErrorMsg, () =>
			{
				Application.CurrentReservation = answer;
				new PushMessageController { AlertCode = (PushMessageCodes)answer.PushAlertCode }.ProcessAlert();
			});
		}

		/// <summary>
		/// The passenger's open reservations. Never null.
		/// </summary>
		public RidePassenger GetReservationSync()
		{
			return RideService.Post<RidePassenger>("Passenger", Request("GetReservations"), this) ?? new RidePassenger();
		}

		/// <summary>
		/// Polled while a ride is requested: when the current reservation's alert code has moved,
		/// the new alert is processed.
		/// </summary>
		public async void GetReservations()
		{
			RidePassenger answer = await RideService.PostAsync<RidePassenger>("Passenger", Request("GetReservations"), this);
			RideReservation current = Application.CurrentReservation;
			RideReservation found = answer == null || answer.ReservationList == null || current == null ? null : answer.ReservationList.FirstOrDefault(r => r.ReservationNo == current.ReservationNo);

			if (found != null && found.PushAlertCode != current.PushAlertCode)
			{
				Application.MyApplication.RunOnUiThread(() =>
				{
					Application.CurrentReservation = found;
					new PushMessageController { AlertCode = (PushMessageCodes)found.PushAlertCode }.ProcessAlert();
				});
			}
		}

		RideReservation ByAlertCode(RidePassenger pAnswer, PushMessageCodes pAlertCode)
		{
			if (pAnswer == null || pAnswer.ReservationList == null || pAnswer.ReservationList.Count == 0)
				return null;

			return pAnswer.ReservationList.LastOrDefault(r => r.PushAlertCode == (int)pAlertCode) ?? pAnswer.ReservationList.Last();
		}

		/// <summary>
		/// Loads the reservation that has reached the alert, then shows the driver on the map.
		/// </summary>
		public async void GetReservationsByAlertCode(PushMessageCodes pAlertCode)
		{
			RideReservation found = ByAlertCode(await RideService.PostAsync<RidePassenger>("Passenger", Request("GetReservations"), this), pAlertCode);

			RideService.OnUiThread(found, null, () =>
			{
				Application.CurrentReservation = found;
				AppInfo.CurrentStep = PassengerStep.DriverEnRoute;
				Application.DisplayStep();
			});
		}

		/// <summary>
		/// Loads the reservation that has reached the alert into the current reservation.
		/// </summary>
		public void GetReservationsByAlertCodeSync(PushMessageCodes pAlertCode)
		{
			RideReservation found = ByAlertCode(GetReservationSync(), pAlertCode);
			if (found != null)
				Application.CurrentReservation = found;
		}

		RideReservation StatusRequest(string pStatus)
		{
			RideReservation r = new RideReservation();
			r.ReservationNo = Application.CurrentReservation == null ? 0 : Application.CurrentReservation.ReservationNo;
			r.Status = pStatus;
			return r;
		}

		/// <summary>
		/// The rider moves the ride on (the ride has started); the map shows the new status.
		/// </summary>
		public async void UpdateReservationStatus(LanvoDex.Passenger.Enums.ReservationStatus pStatus)
		{
			RideReservation answer = await RideService.PostAsync<RideReservation>("Passenger", Request("UpdateReservationStatus"), StatusRequest(pStatus.ToString()));

			RideService.OnUiThread(answer, answer == null ? null : answer.ErrorMsg, () =>
			{
				Application.CurrentReservation = answer;
				if (Application.MyApplication.MyMap != null)
					Application.MyApplication.MyMap.UpdatePage();
			});
		}

		/// <summary>
		/// Sends the status and makes the answer the current reservation; a failure is left in its
		/// ErrorMsg for the caller.
		/// </summary>
		public void UpdateReservationStatusSync(string pStatus)
		{
			RideReservation answer = RideService.Post<RideReservation>("Passenger", Request("UpdateReservationStatus"), StatusRequest(pStatus));

			if (answer != null)
				Application.CurrentReservation = answer;
			else if (Application.CurrentReservation != null)
				Application.CurrentReservation.ErrorMsg = RideService.NoAnswer;
		}

		/// <summary>
		/// Sends the rider's like or dislike and note for the current reservation; then the thank-you
		/// screen.
		/// </summary>
		public async void RateReservation()
		{
			RideReservation answer = await RideService.PostAsync<RideReservation>("Passenger", Request("RateReservation"), Application.CurrentReservation);

			RideService.OnUiThread(answer, answer == null ? null : answer.ErrorMsg, () =>
			{
				AppInfo.CurrentStep = PassengerStep.RatingSubmitted;
				Application.DisplayStep();
			});
		}

		#endregion
	}
}
