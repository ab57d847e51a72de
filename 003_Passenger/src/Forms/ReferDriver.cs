/*
 * Shows a screen where the passenger types a driver's mobile number and sends that driver an
 * invitation. Show first calls OpenView to load the layout and bind every view, then attaches the
 * back and refer handlers, so the fields are still null until OpenView has run. Both buttons give
 * haptic feedback and hide the keyboard before acting. A refer tap sends the invite only when the
 * entered text is exactly ten characters long; otherwise it shows an alert and reopens the
 * keyboard.
 */
using Android.Widget;
using Android.Views;
using Passenger.Enums;

namespace Passenger.Forms
{
	public class ReferDriver
	{
		/// <summary>
		/// Read once by the field initializer, so every view lookup in this form goes through that
		/// same activity.
		/// </summary>
		private Android.App.Activity activity = Application.MyApplication;

		protected ImageView imgHeaderBar;
		protected LinearLayout llBack;
		protected Button btnBack;
		protected ImageView imgLogo;
		protected TextView lblTitle;
		protected TextView lblDriverCell;
		protected EditText txtDriverCell;
		protected Button btnReferDriver;
		protected TextView lblVersion;

		public void Show()
		{
			OpenView();
			lblVersion.Text = Application.VersionLabel;

			btnBack.Click += (c, e) =>
			{
				btnBack.PerformHapticFeedback(FeedbackConstants.VirtualKey, FeedbackFlags.IgnoreGlobalSetting);
				Application.HideKeyboard(this.txtDriverCell);
				Application.ProcessStep(false);
			};

			btnReferDriver.Click += (c, e) =>
			{
				btnReferDriver.PerformHapticFeedback(FeedbackConstants.VirtualKey, FeedbackFlags.IgnoreGlobalSetting);
				Application.HideKeyboard(this.txtDriverCell);
				// Only the text's length is checked here: "5551234567" goes on to InviteDriver,
				// while a nine-character entry falls through to the alert.
				if (txtDriverCell.Text.Length == 10)
				{
					// The wait indicator comes up before the invite call, and nothing in this form
					// hides it again.
					Application.ShowPleaseWait();
					Application.LogEvent("ReferADriver");
					Application.MyProfile.InviteDriver(txtDriverCell.Text);
				}
				else
				{
					Application.DisplayAlertMessage("Refer A Driver", "Please enter a valid 10 digit mobile number to invite a friend");
					Application.ShowKeyboard(txtDriverCell);
				}
			};

			// Opens the keyboard on the number field as soon as the screen appears, so the
			// passenger can type straight away.
			Application.ShowKeyboard(txtDriverCell);
		}

		private void OpenView()
		{
			activity.SetContentView(Resource.Layout.ReferDriver);
			imgHeaderBar = activity.FindViewById<ImageView>(Resource.Id.imgHeaderBar);
			llBack = activity.FindViewById<LinearLayout>(Resource.Id.llBack);
			btnBack = activity.FindViewById<Button>(Resource.Id.btnBack);
			imgLogo = activity.FindViewById<ImageView>(Resource.Id.imgLogo);
			lblTitle = activity.FindViewById<TextView>(Resource.Id.lblTitle);
			lblDriverCell = activity.FindViewById<TextView>(Resource.Id.lblDriverCell);
			txtDriverCell = activity.FindViewById<EditText>(Resource.Id.txtDriverCell);
			btnReferDriver = activity.FindViewById<Button>(Resource.Id.btnReferDriver);
			lblVersion = activity.FindViewById<TextView>(Resource.Id.lblVersion);

			Application.SetAppTitle(imgLogo, lblTitle);
		}
	}
}
