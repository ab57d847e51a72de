/*
 * Asks the user, in a modal dialog, to confirm deleting a saved payment card. Show inflates the
 * layout, remembers the card and opens the dialog with a message naming the card. Yes closes the
 * dialog and asks the profile to delete the card; No only closes it.
 */
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using LanvoDex;

namespace Passenger.Views
{
	public class DeleteCard
	{
		/// <summary>
		/// Set by Show and read later by DoDelete, so Show must run before DoDelete.
		/// </summary>
		TalraTix.RideCard MyCard;
		Dialog popup;

		protected ImageView imgBox;
		protected TextView lblDeleteMsg;
		protected TableLayout tblButtons;
		protected ImageButton btnNo;
		protected ImageButton btnYes;

		protected View MyView;

		Activity context = Passenger.Application.MyApplication;

		public DeleteCard ()
		{
		}

		public void Show(TalraTix.RideCard pRideCard)
		{
			Initialize();

			Application.LogEvent(Application.GetString(Resource.String.DELETE_CARD));

			MyCard = pRideCard;

			popup = new Dialog(context, Android.Resource.Style.ThemeTranslucentNoTitleBar);
			popup.SetContentView(MyView);
			popup.SetCancelable(false);
			popup.Show();

			// The resource string's format placeholder is filled with the card's display number.
			lblDeleteMsg.Text = string.Format(Application.GetStringByName("PaymentMethod_Delete_Message"), MyCard.CardNumberDisplay);

			btnYes.SetBackgroundResource(Resource.Drawable.btn_yes);
			btnYes.Click += delegate(object c, EventArgs e) {
				btnYes.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
				// The dialog closes before the delete is requested, and this class shows no result
				// afterwards.
				Dismiss();
				DoDelete();
			};

			btnNo.SetBackgroundResource(Resource.Drawable.btn_no);
			btnNo.Click += delegate(object c, EventArgs e) {
				btnNo.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
				Dismiss();
			};
		}

		public void DoDelete()
		{
			// Passes whatever card the last Show stored; nothing is checked here.
			Application.MyProfile.DeleteCard(MyCard);
		}

		void Dismiss()
		{
			popup.Dismiss();
		}

		void Initialize()
		{
			LayoutInflater inflater = LayoutInflater.From(context);
			// Each Show inflates a new view, so the Yes and No handlers never pile up on old
			// buttons.
			MyView = inflater.Inflate(Resource.Layout.PopUpDeleteCard, null);

			// Actual controls
			imgBox = MyView.FindViewById<ImageView>(Resource.Id.imgBox);
			lblDeleteMsg = MyView.FindViewById<TextView>(Resource.Id.lblDeleteMsg);
			tblButtons = MyView.FindViewById<TableLayout>(Resource.Id.tblButtons);
			btnNo = MyView.FindViewById<ImageButton>(Resource.Id.btnNo);
			btnYes = MyView.FindViewById<ImageButton>(Resource.Id.btnYes);
		}
	}
}
