/*
 * Shows a full-screen dialog that cannot be cancelled while a ride request is pending, with a
 * two-digit counter of seconds waited, drawn from number images. Show inflates the layout, opens
 * the dialog and starts a one-second timer. Each tick polls reservations every fifth tick and
 * advances the counter on the UI thread. The cancel button, or the counter passing 99, stops the
 * timer, hides the dialog and sends a cancel status on a background thread before choosing the
 * next screen.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.App;
using LanvoDex;

namespace Passenger.Views
{
	public class RequestRide
	{
		protected ImageView imgSubmit;
		protected ImageButton btnCancel;
		protected TextView lblContacting;
		protected LinearLayout linearLayout1;
		protected TextView lblDriver;
		protected ImageView imgNum1;
		protected ImageView imgNum2;
		protected ProgressBar ProgressBar;

		protected View MyView;
		Activity _ParentActivity = Application.MyApplication;
		Dialog dlg;

		System.Timers.Timer timer;

		/// <summary>
		/// Timer ticks since StartTimer; it drives the five-tick reservation poll and, with delay,
		/// the counter steps.
		/// </summary>
		int ctr;
		/// <summary>
		/// Seconds shown on the counter; StartTimer seeds it from the first ping so the count
		/// includes time already waited.
		/// </summary>
		int cnt;
		/// <summary>
		/// Ticks per counter step; at 1 the counter advances on every tick.
		/// </summary>
		int delay = 1;

		void StartTimer()
		{
			Application.LogEvent("Starting countdown timer");

			// Elapsed fires on a pool thread every 1000 ms, so the handler hands view updates to
			// the UI thread.
			timer = new System.Timers.Timer(1000);
			timer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimerElapsed);
			timer.Start();

			if (!StringUtils.IsNullOrEmpty(Application.CurrentReservation.FirstPing))
			{
				var lobjTime = Convert.ToDateTime(Application.CurrentReservation.FirstPing);
				var lobjTimeNow = DateTime.UtcNow;

				// Shifts the current UTC time by the app's server offset in seconds before
				// comparing it with the first ping.
				var lobjLocalTime = lobjTimeNow.AddSeconds(Passenger.Utils.AppInfo.ServerTimeOffset);

				TimeSpan lobjDiff = lobjLocalTime.Subtract(lobjTime);

				int lintSecondsSinceRequested = (int)lobjDiff.TotalSeconds;

				// With delay 1 this is the whole seconds waited: 37.4 seconds truncates to 37, so
				// the counter starts at 37.
				cnt = Convert.ToInt32(lintSecondsSinceRequested / delay);

				// Rounds a partial step up, which can only happen when delay is above 1.
				if (lintSecondsSinceRequested - (delay * cnt) > 0)
				{
					cnt++;
				}
			}
		}

		public void Show()
		{
			if (dlg != null)
			{
				if (!dlg.IsShowing)
					dlg.Show();
			}
			else
			{
				// Builds the view once; later calls only reshow the existing dialog.
				LoadControls();

				dlg = new Dialog(_ParentActivity, Android.Resource.Style.ThemeTranslucentNoTitleBar);
			
				dlg.SetContentView(MyView);

				// Back press or an outside touch cannot close it; only the cancel path or Dismiss
				// does.
				dlg.SetCancelable(false);

				dlg.Show();

				StartTimer();

				btnCancel.Click += new EventHandler(OnButtonClick);

				// Registers the first instance so other code can reach it through the application;
				// a later instance does not replace it.
				if (Application.MyApplication.RequestRideView == null)
				{
					Application.MyApplication.RequestRideView = this;
				}
			}
		}

		/// <summary>
		/// Always clears dlg, so the next Show builds a fresh dialog and restarts the timer.
		/// </summary>
		void Hide()
		{
			if (dlg != null)
				dlg.Dismiss();

			dlg = null;
		}

		/// <summary>
		/// Closes the dialog from outside, ignoring any exception from dismissing it, and also
		/// stops the countdown.
		/// </summary>
		public void Dismiss()
		{
			if (dlg != null)
			{
				if (dlg.IsShowing)
				{
					try
					{
						dlg.Dismiss();
					}
					catch (Exception) { }
				}

				dlg = null;
			}

			if (timer.Enabled)
				timer.Stop();
		}

		/// <summary>
		/// Stops the ticks but leaves the dialog on screen.
		/// </summary>
		public void StopCountDown()
		{
			if (timer != null)
			{
				timer.Stop();
			}
		}

		void LoadControls()
		{
			// create the view object from xml layout file
			LayoutInflater lobjLayoutInflater = LayoutInflater.From(_ParentActivity);

			MyView = lobjLayoutInflater.Inflate(Resource.Layout.RequestRide, null);

			btnCancel = MyView.FindViewById<ImageButton>(Resource.Id.btnCancel);
			imgNum1 = MyView.FindViewById<ImageView>(Resource.Id.imgNum1);
			lblDriver = MyView.FindViewById<TextView>(Resource.Id.lblDriver);
			imgSubmit = MyView.FindViewById<ImageView>(Resource.Id.imgSubmit);
			lblContacting = MyView.FindViewById<TextView>(Resource.Id.lblContacting);
			imgNum2 = MyView.FindViewById<ImageView>(Resource.Id.imgNum2);
			linearLayout1 = MyView.FindViewById<LinearLayout>(Resource.Id.linearLayout1);
			ProgressBar = MyView.FindViewById<ProgressBar>(Resource.Id.progressBar1);
		}

		void OnTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			// A tick already queued when the timer was stopped does nothing.
			if (!timer.Enabled)
				return;

			// Polls reservations on ticks 0, 5, 10 and so on, skipping tick 90.
			if (ctr % 5 == 0 && ctr != 90)
			{
				Application.MyApplication.RunOnUiThread(() =>
					{
						Application.MyProfile.GetReservations();
					});
			}

			if (ctr % delay == 0)
			{
				cnt++;

				// The display has only two digits, so past 99 the request is cancelled as if the
				// button were pressed.
				if (cnt > 99)
					OnButtonClick(sender, e);

				// Pads to two characters: 7 becomes "07", so the images at index 1 and 8 are
				// shown, each digit offset by one in the table.
				string lstrString = cnt.ToString().PadLeft(2, '0');

				Application.MyApplication.RunOnUiThread(() =>
				{
					imgNum1.SetImageResource(Passenger.Utils.MyImageResourceIDs.NumbersImageResourceID[Convert.ToInt32(StringUtils.Left(lstrString, 1)) + 1]);

					imgNum2.SetImageResource(Passenger.Utils.MyImageResourceIDs.NumbersImageResourceID[Convert.ToInt32(StringUtils.Right(lstrString, 1)) + 1]);
				});
			}

			ctr++;
		}

		void OnButtonClick(object sender, EventArgs e)
		{
			timer.Stop();

			Hide();

			// The status update is synchronous, so it runs on a new thread and its result is
			// handled back on the UI thread.
			new System.Threading.Thread(new System.Threading.ThreadStart(delegate
			{
				Application.MyProfile.UpdateReservationStatusSync(Lang.RIDER_REQUEST_CANCELED);

				Application.MyApplication.RunOnUiThread(delegate
				{
					// A reservation that still exists and whose status lacks the fulfilled marker,
					// including a null status, is reported as not submitted with its error text;
					// otherwise the reservation is cleared and the app returns to the splash step.
					if (Application.CurrentReservation != null && (Application.CurrentReservation.Status == null || !Application.CurrentReservation.Status.ToUpper().Contains(Lang.RESERVATION_STATUS_FULFILLED)))
					{
						new Passenger.Forms.MessageForm(Lang.ERROR_MSG_REQUEST_NOT_SUBMITTED,Lang.ERROR_MSG_NOT_SUBMITTED_PLEASE_RETRY + Application.CurrentReservation.ErrorMsg).Show();
					}
					else
					{
						Application.CurrentReservation = null;
						Passenger.Utils.AppInfo.CurrentStep = Passenger.Enums.PassengerStep.Splash;
						Application.DisplayStep();
					}

					Application.HidePleaseWait();
				});
			})).Start();
		}
	}
}
