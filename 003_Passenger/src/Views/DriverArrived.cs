/*
 * Shows a translucent, non-cancelable dialog saying the driver has arrived, filled from a
 * RideDriver. Show inflates a new view tree, opens the dialog, then fills in the driver name,
 * fleet and vehicle text, plate number and a picture loaded through ImageManager. The call button
 * passes its clicks to the map's handler. The Go button closes the dialog, marks the reservation
 * as started and tells the map the ride began. Dismiss closes any open dialog and also runs from
 * the finalizer.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Passenger.Forms;
using Passenger.Utils;
using TalraTix;
using LanvoDex;

namespace Passenger.Views
{

	public class DriverArrived 
	{
		Dialog dialog;
		private Map goGroundMap;
		protected ImageView imgBox;
		protected TextView lblRideHere;
		protected Controls.CenterTopImageView imgDriver;
		protected TextView lblDriverName;
		protected TextView lblFleetAndVehicleInfo;
		protected TextView lblVehicleNo;
		protected Button btnCallDriver;
		protected Button btnGo;
        protected View MyView;
		private Activity aty = Application.MyApplication;

		public DriverArrived(Map pMap)
		{
			goGroundMap = pMap;
		}

		~DriverArrived()
		{
			Dismiss();
		}

		public void Show(RideDriver pDriver)
		{
			// Replaces the map passed to the constructor with the application's current map, so
			// the buttons always act on the map that is current when Show runs.
			this.goGroundMap = Application.MyApplication.MyMap;
			// Must run before SetContentView and before the labels are filled. Each call builds
			// new views, so handlers never pile up on old buttons.
			InitializeViews();

			Application.LogEvent("DriverArrivedForm");

			dialog = new Dialog(aty, global::Android.Resource.Style.ThemeTranslucentNoTitleBar);
			dialog.SetContentView(MyView);
			// Pressing back cannot close the dialog; only Go or Dismiss can.
			dialog.SetCancelable(false);
			dialog.Show();

			this.lblDriverName.Text = pDriver.DriverName;
			var fleetVehicle = pDriver.Fleet;
			// Gone removes the plate label from the layout instead of leaving an empty gap.
			if (!StringUtils.IsNullOrEmpty(pDriver.VehicleNo))
				lblVehicleNo.Text = string.Format("{0}", pDriver.VehicleNo);
			else
				lblVehicleNo.Visibility = ViewStates.Gone;

			// With no fleet the text is just "color type", trimmed. A missing color turns " Sedan"
			// into "Sedan".
			if (StringUtils.IsNullOrEmpty(fleetVehicle))
			{
				fleetVehicle = string.Format("{0} {1}", pDriver.VehicleColor, pDriver.VehicleType).Trim();
			}
			else if (!StringUtils.IsNullOrEmpty((pDriver.VehicleColor + pDriver.VehicleType).Trim()))
			{
				// Appended after a comma, so fleet "Acme" with "Red Sedan" becomes "Acme, Red Sedan".
				fleetVehicle += ", " + string.Format("{0} {1}", pDriver.VehicleColor, pDriver.VehicleType).Trim();
			}
			lblFleetAndVehicleInfo.Text = fleetVehicle;

			int defaultResourceID = AppInfo.GetDefaultPictureResourceID(pDriver);
			// Driver 42 with a newer PictureModifiedDate produces a different name, for example
			// "DriverPicture42" followed by the date.
			var imageName = String.Format("DriverPicture{0}{1}", (pDriver.DriverID), pDriver.Picture.PictureModifiedDate);
			ImageManager im = new ImageManager(imgDriver,ImageView.ScaleType.Matrix);
			im.GetImage(imageName, pDriver.Picture.PictureURL, imgDriver.Resources.GetDrawable(defaultResourceID));

			btnCallDriver.SetBackgroundResource(2130837573);
			btnCallDriver.Click += (c, e) => { this.goGroundMap.btnCallDriver_Click(c, e); };
			btnGo.SetBackgroundResource(2130837602);
			btnGo.Click += (c, e) =>
			{
				// The dialog field is not cleared here, so a later Dismiss call closes it again
				// inside its try block.
				dialog.Dismiss();
				Application.MyProfile.UpdateReservationStatus(LanvoDex.Passenger.Enums.ReservationStatus.STARTED);
                this.goGroundMap.RideStarted();

			};
		}

		public void Dismiss()
		{
			if (dialog != null)
			{
				// Any exception from closing the dialog is ignored, and the field is cleared
				// either way, so a second Dismiss does nothing.
				try
				{
					dialog.Dismiss();
				}
				catch (Exception)
				{
				}
				dialog = null;
			}
		}

		private void InitializeViews()
		{
			LayoutInflater inflater = LayoutInflater.From(aty);
			MyView = inflater.Inflate(2130903051, null);
			imgBox = MyView.FindViewById<ImageView>(2131165200);
			lblRideHere = MyView.FindViewById<TextView>(2131165239);
			imgDriver = MyView.FindViewById<Controls.CenterTopImageView>(2131165240);
			lblDriverName = MyView.FindViewById<TextView>(2131165241);
			lblFleetAndVehicleInfo = MyView.FindViewById<TextView>(2131165242);
			lblVehicleNo = MyView.FindViewById<TextView>(2131165243);
			btnCallDriver = MyView.FindViewById<Button>(2131165244);
			btnGo = MyView.FindViewById<Button>(2131165245);
		}
	}
}
