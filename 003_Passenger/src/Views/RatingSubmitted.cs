/*
 * Shows a full-screen, non-cancelable confirmation dialog after a rating is submitted. Show builds
 * the view, logs an event, displays the dialog and wires the OK button. The button's handler
 * dismisses the dialog and resets the app to the splash step.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Text;
using BugSense;

using LanvoDex;
using Passenger.Utils;
using Passenger.Enums;

namespace Passenger.Views
{
	public class RatingSubmitted
	{
		Activity ActivityMessageBox = Application.MyApplication;
		Dialog myDialog;
		protected ImageView imgSubmitted;
		protected TextView lblMessage;
		protected ImageButton btnOk;
		protected View MyView;

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// Haptic feedback fires even if the user disabled it globally.
			btnOk.PerformHapticFeedback(FeedbackConstants.VirtualKey, FeedbackFlags.IgnoreGlobalSetting);

			Dismiss();

			// The map's timer is stopped before its reference is dropped. The current reservation
			// and reservation list are then cleared, so the splash step starts with no ride state.
			if (Application.MyApplication.MyMap != null)
			{
				Application.MyApplication.MyMap.StopTimer();
				Application.MyApplication.MyMap = null;
			}

			Application.CurrentReservation = new TalraTix.RideReservation();
			Application.MyProfile.ReservationList = new List<TalraTix.RideReservation>();
			AppInfo.CurrentStep = PassengerStep.Splash;
			Application.DisplayStep();
		}
		public void Show()
		{
			CreateView();

			Application.LogEvent("RatingSubmitted");

			myDialog = new Dialog(ActivityMessageBox, Android.Resource.Style.ThemeTranslucentNoTitleBarFullscreen);
			myDialog.SetContentView(MyView);
			// With cancel disabled, the OK button is the only way out, so the reset always runs.
			myDialog.SetCancelable(false);
			
			myDialog.Show();

			btnOk.Click += new EventHandler(btnOk_Click);
		}
		/// <summary>
		/// Valid only after Show, since Show creates myDialog.
		/// </summary>
		public void Dismiss()
		{
			myDialog.Dismiss();
		}
		private void CreateView()
		{
			LayoutInflater inflater = LayoutInflater.From(ActivityMessageBox);
			MyView = inflater.Inflate(Resource.Layout.ratingSubmitted, null);
			imgSubmitted = MyView.FindViewById<ImageView>(Resource.Id.imgThumbsUp);
			lblMessage = MyView.FindViewById<TextView>(Resource.Id.lblThanks);
			btnOk = MyView.FindViewById<ImageButton>(Resource.Id.imgRatingContinueButton);
		}

	}
}
