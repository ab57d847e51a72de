/*
 * Builds the driver details screen for the current reservation in the shared application activity,
 * and puts one shared MapView into it, centred on the pickup point. Show runs the steps in order:
 * InitializeViews inflates the layout, wires the buttons and attaches the map; InitializeMap
 * clears and centres the map; the driver labels are filled; and the pickup and drop-off overlays
 * are added last. The map field is static, so every instance reuses the same MapView, taken from
 * Application.Map the first time it is needed. The rate and refer buttons move the app to another
 * step through AppInfo.CurrentStep and Application.DisplayStep, and cancel hands over to a
 * CancelRide dialog.
 */
namespace Passenger.Forms
{
    using Android.App;
    using Android.Content;
    using Android.Graphics;
    using Android.GoogleMaps;
    using Android.Net;
    using Android.Views;
    using Android.Widget;
    using Passenger.Enums;
    using Passenger.Utils;
    using Passenger.Views;
    using TalraTix;
    using System;
    using LanvoDex;

    public class MapNoTracking
    {
        /// <summary>
        /// Set only in UpdateDriverInformation, which Show calls only when the reservation has a
        /// driver; btnCallDriver_Click reads the phone number from it.
        /// </summary>
        private RideDriver rideDriver;
        private string RateDriverLinkAddress;
        /// <summary>
        /// Taken from Application.MyApplication when the instance is created, so the layout is
        /// inflated into the activity current at that time.
        /// </summary>
        private Activity thisActivity = Application.MyApplication;
        /// <summary>
        /// Static and shared by all instances, so the same MapView moves from screen to screen
        /// instead of being recreated.
        /// </summary>
        protected static MapView map;
        protected ImageView imgHeaderBar;
        protected ImageView imgLogo;
        protected TextView lblTitle;
        protected ImageButton btnCallDriver;
        protected LinearLayout llBack;
        protected Button btnCancel;
        protected LinearLayout llDriverInfo;
        protected TableLayout tableLayout1;
        protected TableRow tableRow1;
        protected TextView lblDriverName;
        protected TextView lblVehicleColorAndType;
        protected TableRow tableRow2;
        protected TextView lblFleetName;
        protected TextView lblVehicleNo;
        protected TextView lblDriverStatus;
        protected FrameLayout frmMap;
        protected TextView lblPleaseNote;
        protected TableLayout tblButtons;
        protected Button btnReferDriver;
        protected Button btnRateDriver;
        protected TextView lblVersion;

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Disabled so further taps raise no Click while the dialog is open; turning it back on
            // is left to CancelRide, through the reference handed over below.
            btnCancel.Enabled = false;
            btnCancel.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
            // CancelRide's No enables the map's cancel button again: here it is this one.
            if (Application.MyApplication.MyMap != null)
                Application.MyApplication.MyMap.btnCancel = btnCancel;
            new CancelRide().Show();
        }

        public void btnCallDriver_Click(object sender, EventArgs e)
        {
            btnCallDriver.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
            Intent intent = new Intent();
            intent.SetAction(Intent.ActionCall);
            // ActionCall dials the number at once instead of only opening the dialer, which on
            // Android needs the CALL_PHONE permission.
            intent.SetData(Android.Net.Uri.Parse(string.Format("tel:{0}", rideDriver.DriverCell)));
            Application.MyApplication.StartActivity(intent);
        }

        private void btnRateDriver_Click(object sender, EventArgs e)
        {
            btnRateDriver.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
            // The step is changed first, and DisplayStep is then called to show the screen for the
            // new step.
            AppInfo.CurrentStep = PassengerStep.RateRide;
            Application.DisplayStep();
        }

        private void btnReferDriver_Click(object sender, EventArgs e)
        {
            btnReferDriver.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
            AppInfo.CurrentStep = PassengerStep.ReferDriver;
            Application.DisplayStep();
        }

        public void Show()
        {
            // InitializeViews must run first: it sets the content view and assigns the static map
            // field that InitializeMap uses.
            InitializeViews();
            InitializeMap();
            // With no driver yet, the labels keep their layout defaults and rideDriver is not set.
            if (Application.CurrentReservation.Driver != null)
            {
                UpdateDriverInformation(Application.CurrentReservation);
            }
            if (Application.MyApplication.RequestRideView != null)
            {
                Application.MyApplication.RequestRideView.Dismiss();
                // The reference is cleared after dismissing, so no later Show dismisses the same
                // view again.
                Application.MyApplication.RequestRideView = null;
            }
            // The overlays are added after InitializeMap because it clears every overlay; in the
            // other order they would be wiped.
            Map.AddPassengerPickUpOverlay(map);
            Map.AddPassengerDropOffOverlay(map);
        }

        /// <summary>
        /// Lays out the labels in one of three ways, depending on which vehicle fields are present.
        /// In every case the reservation's push alert, when not empty, replaces its status text.
        /// </summary>
        private void UpdateDriverInformation(RideReservation pReservation)
        {
            rideDriver = pReservation.Driver;
            lblDriverName.Text = pReservation.Driver.DriverName;
            lblFleetName.Text = pReservation.Driver.Fleet;
            // An empty fleet name hides the label rather than leaving a blank row.
            if (StringUtils.IsNullOrEmpty(lblFleetName.Text))
            {
                lblFleetName.Visibility = ViewStates.Gone;
            }
            else
            {
                lblFleetName.Visibility = ViewStates.Visible;
            }
            // Trim removes the separating space when one part is empty, e.g. "Red" and "" give
            // "Red". When both are empty the result is "", which selects the first case below.
            lblVehicleColorAndType.Text = string.Format("{0} {1}", pReservation.Driver.VehicleColor, pReservation.Driver.VehicleType).Trim();
            if (StringUtils.IsNullOrEmpty(lblVehicleColorAndType.Text))
            {
                // With no colour or type, the vehicle number moves to the first row, lblVehicleNo
                // shows the status, and the status label is hidden.
                lblVehicleColorAndType.Text = string.Format("{0}", pReservation.Driver.VehicleNo);
                lblVehicleNo.Text = Application.CurrentReservation.Status;
                if (!StringUtils.IsNullOrEmpty(Application.CurrentReservation.PushAlert))
                {
                    lblVehicleNo.Text = Application.CurrentReservation.PushAlert;
                    // The alert text takes the colour that lblDriverStatus currently uses;
                    // Color(int) reads that value as ARGB.
                    lblVehicleNo.SetTextColor(new Color(lblDriverStatus.CurrentTextColor));
                }
                lblDriverStatus.Visibility = ViewStates.Gone;
            }
            else if (!StringUtils.IsNullOrEmpty(pReservation.Driver.VehicleNo))
            {
                lblVehicleNo.Text = String.Format("{0}", pReservation.Driver.VehicleNo);
                lblDriverStatus.Text = Application.CurrentReservation.Status;
                if (!StringUtils.IsNullOrEmpty(Application.CurrentReservation.PushAlert))
                {
                    lblDriverStatus.Text = Application.CurrentReservation.PushAlert;
                    lblDriverStatus.SetTextColor(new Color(lblDriverStatus.CurrentTextColor));
                }
            }
            else
            {
                // A colour or type is present but there is no vehicle number: lblVehicleNo shows
                // the status, and the status label is hidden.
                lblVehicleNo.Text = Application.CurrentReservation.Status;
                if (!StringUtils.IsNullOrEmpty(Application.CurrentReservation.PushAlert))
                {
                    lblVehicleNo.Text = Application.CurrentReservation.PushAlert;
                    lblVehicleNo.SetTextColor(new Color(lblDriverStatus.CurrentTextColor));
                }
                lblDriverStatus.Visibility = ViewStates.Gone;
            }
        }

        private void InitializeMap()
        {
            // The MapView is shared, so overlays and child views left by earlier screens are
            // removed here.
            map.Overlays.Clear();
            map.RemoveAllViews();
            map.Clickable = true;
            map.Traffic = false;
            map.Satellite = false;
            map.Controller.SetZoom(15);
            map.DisplayZoomControls(true);
            // GeoPoint takes whole microdegrees. Multiplying by 1,000,000 and casting cuts off the
            // fraction, e.g. 51.5074 gives 51507400 and -0.1278 gives -127800.
            GeoPoint point = new GeoPoint((int)(Application.CurrentReservation.PickUpAddress.Latitude * 1000000M), (int)(Application.CurrentReservation.PickUpAddress.Longitude * 1000000M));
            map.Controller.AnimateTo(point);
        }

        private void InitializeViews()
        {
            // Replaces the activity's whole content, so the FindViewById lookups below find the
            // new layout's views.
            thisActivity.SetContentView(Resource.Layout.driver_lookup);
            imgHeaderBar = thisActivity.FindViewById<ImageView>(Resource.Id.imgHeaderBar);
            imgLogo = thisActivity.FindViewById<ImageView>(Resource.Id.imgLogo);
            lblTitle = thisActivity.FindViewById<TextView>(Resource.Id.lblTitle);
            btnCallDriver = thisActivity.FindViewById<ImageButton>(Resource.Id.btnCallDriver);
            llBack = thisActivity.FindViewById<LinearLayout>(Resource.Id.llBack);
            btnCancel = thisActivity.FindViewById<Button>(Resource.Id.btnCancel);
            llDriverInfo = thisActivity.FindViewById<LinearLayout>(Resource.Id.llDriverInfo);
            tableLayout1 = thisActivity.FindViewById<TableLayout>(Resource.Id.tableLayout1);
            tableRow1 = thisActivity.FindViewById<TableRow>(Resource.Id.tableRow1);
            lblDriverName = thisActivity.FindViewById<TextView>(Resource.Id.lblDriverName);
            lblVehicleColorAndType = thisActivity.FindViewById<TextView>(Resource.Id.lblVehicleColorAndType);
            tableRow2 = thisActivity.FindViewById<TableRow>(Resource.Id.tableRow2);
            lblFleetName = thisActivity.FindViewById<TextView>(Resource.Id.lblFleetName);
            lblVehicleNo = thisActivity.FindViewById<TextView>(Resource.Id.lblVehicleNo);
            lblDriverStatus = thisActivity.FindViewById<TextView>(Resource.Id.lblDriverStatus);
            frmMap = thisActivity.FindViewById<FrameLayout>(Resource.Id.frmMap);
            lblPleaseNote = thisActivity.FindViewById<TextView>(Resource.Id.lblPleaseNote);
            tblButtons = thisActivity.FindViewById<TableLayout>(Resource.Id.tblButtons);
            btnReferDriver = thisActivity.FindViewById<Button>(Resource.Id.btnReferDriver);
            btnRateDriver = thisActivity.FindViewById<Button>(Resource.Id.btnRateDriver);
            lblVersion = thisActivity.FindViewById<TextView>(Resource.Id.lblVersion);
            // The handlers go onto the views just inflated, so each Show wires a fresh set.
            btnCancel.Click += btnCancel_Click;
            btnCallDriver.Click += btnCallDriver_Click;
            btnRateDriver.Click += btnRateDriver_Click;
            btnReferDriver.Click += btnReferDriver_Click;

            if (map == null)
            {
                map = Application.Map;
            }
            try
            {
                // An Android view can have only one parent, so the map is detached from its
                // previous container before it is added to frmMap.
                if (map.Parent != null)
                {
                    Application.LogIt(map.Parent.ToString());
                    var parent = map.Parent as FrameLayout;
                    parent.RemoveView(map);
                }

                map.RemoveAllViews();
                frmMap.AddView(map);
            }
            catch (Exception ex)
            {
                Application.LogIt(ex.Message);
            }
            Application.SetAppTitle(imgLogo, lblTitle);
        }
    }
}
