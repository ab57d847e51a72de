using System;

using Android.Content;
using Android.Provider;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Util;
using Android.Graphics.Drawables;

using Android.App;

using System.Threading;

using Passenger.Enums;

namespace Passenger.Views {
		public class CancelRide {
		
		/// <summary>
		/// Controls are inflated before the message is set and the dialog shown, because those
		/// steps use the inflated views.
		/// </summary>
		public void Show () {
			System.GC.Collect();
			
			InitControls ();
			
			if (Application.MyApplication.MyMap != null) {
				// The map timer stops while the question is open. Only the No answer restarts it.
				Application.MyApplication.MyMap.StopTimer ();
			}
			
			Application.LogEvent("");
			
			lblCancelMsg.Text = cancelMessage;
			cancelDialog = new Dialog(activity, 16973840);
            cancelDialog.SetContentView(MyView);
            // Back cannot dismiss the dialog, so the only ways out are Yes or No.
            cancelDialog.SetCancelable(false);
            cancelDialog.Show();
            
            btnYes.SetBackgroundResource(2130837611);
            // Handlers are attached on every call to Show, but each call inflates fresh buttons,
            // so no button gets two handlers.
            btnYes.Click += delegate(Object c, EventArgs e) {
				btnYes.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
				cancelDialog.Dismiss();
                DisplayCancelResults ();
            };
            
            btnNo.SetBackgroundResource(2130837567);
            btnNo.Click += delegate(Object c, EventArgs e) {
				btnNo.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
				cancelDialog.Dismiss();
                if (Application.MyApplication.MyMap != null) {
					Application.MyApplication.MyMap.btnCancel.Enabled = true;
					Application.MyApplication.MyMap.StartTimer ();
				}
            };
		}
		
		static void DisplayCancelResults () {
			Application.ShowPleaseWait();
			// The status update is a blocking call, so it runs off the UI thread while the wait
			// notice is shown.
			new Thread (new ThreadStart(loadOnThread)).Start ();
		}
		
		private Android.App.Dialog cancelDialog;
        private Android.App.Activity activity = Application.MyApplication;
		
		protected ImageView imgBox;
        protected TextView lblCancelMsg;
        protected LinearLayout llBack;
        protected ImageButton btnNo;
        protected ImageButton btnYes;
		
		protected Android.Views.View MyView;
		
		private string cancelMessage = "Are you sure you want to cancel your ride?";
		
		
		
		private void InitControls () {
			LayoutInflater inflater = LayoutInflater.From (activity);
            MyView = inflater.Inflate (2130903043,null);

            imgBox = MyView.FindViewById<ImageView> (2131165200);
            lblCancelMsg = MyView.FindViewById<TextView> (2131165201);
            llBack = MyView.FindViewById<LinearLayout> (2131165186);
            btnNo = MyView.FindViewById<ImageButton> (2131165204);
            btnYes = MyView.FindViewById<ImageButton> (2131165205);
		}
		
		static void loadOnThread () {
					Application.MyProfile.UpdateReservationStatusSync("HQEDJ5HZ2V");
					// View changes have to be made on the UI thread, so control returns there once
					// the sync call is done.
					Application.MyApplication.RunOnUiThread(delegate{
						
						if (Application.CurrentReservation != null) {
							// A null or empty error means the cancel succeeded. Open ride views
							// are closed, the reservation is cleared and the app goes back to the
							// splash step.
							if (Application.CurrentReservation.ErrorMsg == null ||  Application.CurrentReservation.ErrorMsg.Equals ("")) {
								if (Application.MyApplication.DriverArrivedView != null) {
									Application.MyApplication.DriverArrivedView.Dismiss ();
									Application.MyApplication.DriverArrivedView = null;
								}
								if (Application.MyApplication.RequestRideView != null) {
									Application.MyApplication.RequestRideView.Dismiss();
									Application.MyApplication.RequestRideView = null;
								}
								Application.CurrentReservation = null;
								Passenger.Utils.AppInfo.CurrentStep = PassengerStep.Splash;
								Application.DisplayStep();
							}
							else {
								new Passenger.Forms.MessageForm ("", "" + Application.CurrentReservation.ErrorMsg).Show ();
								// The error is cleared once shown, so the same message is not
								// shown again later.
								Application.CurrentReservation.ErrorMsg = "";
							}
						}
						// The wait notice is hidden on every path, including when there is no
						// reservation.
						Application.HidePleaseWait();
						
					});
		}
        
	}
}
