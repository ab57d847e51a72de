/*
 * Shows a translucent, non-cancelable dialog saying the driver cancelled, with the same driver
 * details as the arrived dialog and like and dislike buttons that rate the ride. With a null
 * driver, no dialog appears; the passenger step goes back to driver selection and is redisplayed.
 * When a driver is given, the current reservation is flagged as cancelled after the dialog opens.
 * The dialog closes only through the two rating buttons, because there is no separate Dismiss
 * method.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using TalraTix;
using LanvoDex;
using Passenger.Utils;

namespace Passenger.Views
{

	public class DriverCancelled 
	{
		Dialog dialog;
		protected ImageView imgBox;
		protected TextView lblRideHere;
        protected ImageView imgDriver;
        protected TextView lblDriverName;
        protected TextView lblFleetAndVehicleInfo;
        protected TextView lblVehicleNo;
		protected ImageButton btnDisLike;
		protected ImageButton btnLike;
		protected View MyView;
        private Activity aty = Application.MyApplication;

        public void Show(RideDriver pDriver)
        {
			// Inflates the views even when pDriver is null, although they are only used in the
			// driver branch.
			InitializeViews();
			if (pDriver != null)
			{
				Application.LogEvent("DriverCancelledForm");

                dialog = new Dialog(aty, global::Android.Resource.Style.ThemeTranslucentNoTitleBar);
                dialog.SetContentView(MyView);
                dialog.SetCancelable(false);
                dialog.Show();

				this.lblDriverName.Text = pDriver.DriverName;
                var fleetVehicle = pDriver.Fleet;
				if (StringUtils.IsNullOrEmpty(fleetVehicle))
				{
					fleetVehicle = string.Format("{0} {1}", pDriver.VehicleColor, pDriver.VehicleType).Trim();
				}
				else if (!StringUtils.IsNullOrEmpty((pDriver.VehicleColor + pDriver.VehicleType).Trim()))
				{
					fleetVehicle += ", " + string.Format("{0} {1}", pDriver.VehicleColor, pDriver.VehicleType).Trim();
				}
				// The same fleet and vehicle rule as the arrived dialog: fleet first, then "color
				// type" appended after a comma.
				lblFleetAndVehicleInfo.Text = fleetVehicle;
				if (!StringUtils.IsNullOrEmpty(pDriver.VehicleNo))
					lblVehicleNo.Text = string.Format("{0}", pDriver.VehicleNo);
				else
					lblVehicleNo.Visibility = ViewStates.Gone;

				int defaultResourceID = AppInfo.GetDefaultPictureResourceID(pDriver);
				var imageName = String.Format("DriverPicture{0}{1}", (pDriver.DriverID), pDriver.Picture.PictureModifiedDate);
				// CenterCrop fills the image view here, while the arrived dialog uses Matrix
				// scaling with the same loader.
				ImageManager im = new ImageManager(imgDriver,ImageView.ScaleType.CenterCrop);
				im.GetImage(imageName, pDriver.Picture.PictureURL, imgDriver.Resources.GetDrawable(defaultResourceID));
                // Both buttons come from a newly inflated view, so each Show attaches exactly one
                // handler to each.
                btnLike.Click += new EventHandler(btnLike_Click);
                btnDisLike.Click += new EventHandler(btnDisLike_Click);

				// The reservation is flagged only when a driver was shown; the null branch leaves
				// it unchanged.
				Application.CurrentReservation.Cancelled = true;
                }
			else
			{
				AppInfo.CurrentStep = Passenger.Enums.PassengerStep.SelectDriver;
				Application.DisplayStep();
			}
        }

		void btnLike_Click(object sender, EventArgs e)
		{
			dialog.Dismiss();
			// true records a like and false a dislike. Both pass null as the second argument.
			AppInfo.RateRide(true, null);
		}

		void btnDisLike_Click(object sender, EventArgs e)
		{
			dialog.Dismiss();
			AppInfo.RateRide(false, null);
		}

		private void InitializeViews()
		{
			LayoutInflater inflater = LayoutInflater.From(aty);
			// A separate layout from the arrived dialog, but the shared labels use the same view
			// IDs, so the lookups match.
			MyView = inflater.Inflate(2130903052, null);
			imgBox = MyView.FindViewById<ImageView>(2131165200);
			lblRideHere = MyView.FindViewById<TextView>(2131165239);
			imgDriver = MyView.FindViewById<ImageView>(2131165240);
			lblDriverName = MyView.FindViewById<TextView>(2131165241);
			lblFleetAndVehicleInfo = MyView.FindViewById<TextView>(2131165242);
			lblVehicleNo = MyView.FindViewById<TextView>(2131165243);
			btnDisLike = MyView.FindViewById<ImageButton>(2131165246);
			btnLike = MyView.FindViewById<ImageButton>(2131165247);
		}
    }
}
