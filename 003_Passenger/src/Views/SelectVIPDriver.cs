/*
 * Offers the passenger a VIP driver in a modal yes/no dialog, but only while the app is on the
 * SelectDriverMap step. The static FormDisplayed flag stops a second dialog: a repeat Show while
 * one is open only refreshes the Updated time on SelectDriverMap.MyLastDriverVIP. Yes copies the
 * driver's id and name into the current reservation; No records the driver's id as the last VIP
 * driver. Both dismiss the dialog and clear the flag.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Passenger.Controls;
using Passenger.Utils;
using TalraTix;

namespace Passenger.Views
{
	public class SelectVIPDriver
	{
		/// <summary>
		/// Shared by all instances; set in Show once the dialog is being built and cleared in
		/// Dismiss.
		/// </summary>
		public static bool FormDisplayed = false;

		private RideDriver MyVIPDriver;
		private Activity ParentActivity = null;
		private Dialog MyDialog = null;

		protected ImageView imgBox = null;
		protected TextView lblVIPDriver = null;
		protected CenterTopImageView imgDriver = null;
		protected TextView lblSelectDriver = null;
		protected ImageButton btnNo = null;
		protected ImageButton btnYes = null;
		protected View MyView;

		public SelectVIPDriver(RideDriver pDriver)
		{
			MyVIPDriver = pDriver;
			ParentActivity = Application.MyApplication;
		}

		private void btnNoClicked (object c, EventArgs e)
		{
			btnNo.PerformHapticFeedback(FeedbackConstants.Confirm, FeedbackFlags.IgnoreGlobalSetting);

			// The shared record is created on demand before its DriverID is written.
			if (Forms.SelectDriverMap.MyLastDriverVIP == null)
			{
				Forms.SelectDriverMap.MyLastDriverVIP = new Forms.SelectDriverMap.LastDriverVIP();
			}

			Forms.SelectDriverMap.MyLastDriverVIP.DriverID = MyVIPDriver.DriverID;

			Dismiss();
		}
		private void btnYesClicked (object c, EventArgs e)
		{
			try 
			{
				btnYes.PerformHapticFeedback(FeedbackConstants.Confirm, FeedbackFlags.IgnoreGlobalSetting);

				// The reservation may have no Driver object yet, so one is created before the name
				// is set on it.
				if (Application.CurrentReservation.Driver == null)
				{
					Application.CurrentReservation.Driver = new RideDriver ();	
				}

				Application.CurrentReservation.DriverID = MyVIPDriver.DriverID;
				Application.CurrentReservation.Driver.DriverName = MyVIPDriver.DriverName;

				Dismiss ();
			} 
			catch (Exception)
			{
			}
		}
		public void Show()
		{
			GC.Collect();

			Application.LogIt ("Parent Activity: " + AppInfo.CurrentStep);

			// Outside the driver map step the call does nothing, not even the Updated time.
			if (AppInfo.CurrentStep != Enums.PassengerStep.SelectDriverMap)
			{
				return;
			}

			if (Forms.SelectDriverMap.MyLastDriverVIP == null)
			{
				Forms.SelectDriverMap.MyLastDriverVIP = new Forms.SelectDriverMap.LastDriverVIP ();
			}

			// A dialog is already open, so only the time is refreshed and no second one is shown.
			if (FormDisplayed)
			{
				Forms.SelectDriverMap.MyLastDriverVIP.Updated = DateTime.Now;
				return;
			}

			Application.LogEvent ("Select VIP Driver");

			RefreshControls ();
			FormDisplayed = true;

			// The layout text is used as a format string, and its {0} becomes the driver's name.
			lblSelectDriver.Text = string.Format (lblSelectDriver.Text, MyVIPDriver.DriverName);

			MyDialog = new Dialog(ParentActivity, Android.Resource.Style.ThemeTranslucentNoTitleBar);

			MyDialog.SetContentView (MyView);
			MyDialog.SetCancelable (false);

			MyDialog.Show ();

			int DefaultDriverImageID = Utils.AppInfo.GetDefaultPictureResourceID(MyVIPDriver);

			// The key combines the driver id with the picture's modified date, so a changed
			// picture gives a different key.
			String cacheKey = String.Format("VehicleTypePictureID_{0}_{1}.jpg",
				MyVIPDriver.DriverID,
				MyVIPDriver.Picture.PictureModifiedDate);

			ImageManager mgr = new ImageManager(imgDriver, Android.Widget.ImageView.ScaleType.Matrix);

			// The driver's default picture resource is passed along with the picture URL.
			mgr.GetImage(cacheKey, MyVIPDriver.Picture.PictureURL,
				imgDriver.Resources.GetDrawable(DefaultDriverImageID));

			// Records this driver and the time it was offered in the record shared with
			// SelectDriverMap.
			Forms.SelectDriverMap.MyLastDriverVIP.DriverID = MyVIPDriver.DriverID;
			Forms.SelectDriverMap.MyLastDriverVIP.Updated = DateTime.Now;

			btnYes.SetBackgroundResource (2130837611);
			btnYes.Click += new EventHandler (btnYesClicked);

			btnNo.SetBackgroundResource (2130837567);
			btnNo.Click += new EventHandler (btnNoClicked);
		}
		public void Dismiss()
		{
			MyDialog.Dismiss ();
			// Clearing the flag lets a later Show open the dialog again.
			FormDisplayed = false;
		}

		private void RefreshControls ()
		{
			LayoutInflater inflater = LayoutInflater.From (ParentActivity);
			MyView = inflater.Inflate (Resource.Layout.SelectVIPDriver, null);

			imgBox = MyView.FindViewById<ImageView> (Resource.Id.imgBox);

			lblVIPDriver = MyView.FindViewById<TextView> (Resource.Id.lblVIPDriver);

			imgDriver = MyView.FindViewById<CenterTopImageView> (Resource.Id.imgDriver);

			lblSelectDriver = MyView.FindViewById<TextView> (Resource.Id.lblSelectDriver);

			btnNo = MyView.FindViewById<ImageButton> (Resource.Id.btnNo);
			btnYes = MyView.FindViewById<ImageButton> (Resource.Id.btnYes);
		}
	}
}
