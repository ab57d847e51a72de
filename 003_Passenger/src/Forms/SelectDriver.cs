/*
 * Builds the driver-selection screen in the shared activity and turns a chosen driver into the
 * current reservation's driver. Show binds the controls and closes any open ride-request view. If
 * there are no drivers it shows a no-availability image; otherwise it fills the gallery with the
 * drivers. Selecting a gallery item stores its index, and on OS major versions below 4 a click
 * copies that driver into DriverSelectAdapter.SelectedDriver and the reservation, then moves to
 * the pick-up confirmation step. Back releases the drivers' card images before calling
 * Application.ProcessStep(false).
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics;
using Android.Graphics.Drawables;
using Passenger.Utils;
using Passenger.Enums;
using TalraTix;
using Android.Provider;
using Android.Util;
using LanvoDex;

namespace Passenger.Forms
{
    public class SelectDriver
    {
		
		/// <summary>
		/// Taken from Application.MyApplication when the instance is created; every view lookup and
		/// the adapter use this activity.
		/// </summary>
		private Activity _context = Application.MyApplication;

		private List<RideDriver> _driverList;
		/// <summary>
		/// Index into _driverList of the last selected gallery item; it starts at 0, so the first
		/// driver is used if no selection event has fired.
		/// </summary>
		private int _currentDriver;

        #region Control Objects
        protected ImageView imgHeaderBar;
        protected LinearLayout llBack;
        protected Button btnBack;
        protected TextView lblTitle;
        protected ImageView imgLogo;
        protected ImageButton btnRight;
        protected LinearLayout llTour;
        protected Button btnTour;
        protected Button btnNear;
		
		protected ImageView imageViewNoAvailability;
        protected Gallery gallery1;
	    protected TextView txtVersion;
        #endregion
		
		public SelectDriver (List<RideDriver> pDriverList)
        {
            _driverList = pDriverList;
			_currentDriver = 0;
        }
		
		public void Show ()
        {
            GC.Collect();
            InitializeControls();

            // The reference is cleared after dismissing so a later Show does not dismiss the same
            // view again.
            if (Application.MyApplication.RequestRideView != null)
            {
                Application.MyApplication.RequestRideView.Dismiss();
                Application.MyApplication.RequestRideView = null;
            }

            Application.LogEvent("Driver Select Screen");
            txtVersion.Text = Application.VersionLabel;

            if (_driverList == null || _driverList.Count == 0)
            {
                gallery1.Visibility = ViewStates.Gone;
                imageViewNoAvailability.Visibility = ViewStates.Visible;
            }
            else
            {
                // Resets MinsAway to an empty string on every driver before the adapter is built
                // from the list.
                ClearMinsAway();
                gallery1.Adapter = new DriverSelectAdapter(_context, _driverList);
                gallery1.SetSpacing(10);
                // Handlers are attached to the views just found by InitializeControls, so each
                // Show wires the freshly inflated layout.
                gallery1.ItemSelected += gallery1_ItemSelected;

                // Example: "Android OS v2.3.3" becomes "2.3.3", its first part 2 is below 4, so
                // the click handler is attached; for "4.0" it is not, and a click does nothing
                // here.
                string v = PhoneInfo.OSVersion.Replace("Android OS v", "").Replace("Android", "").Trim();
                if (Convert.ToDecimal(v.Split(new char[] { '.' })[0]) < 4)
                {
                    gallery1.ItemClick += gallery1_ItemClick;
                }
            }

            btnNear.Text = Application.CurrentAddress.Address;
            btnTour.Visibility = ViewStates.Gone;
            btnRight.Visibility = ViewStates.Gone;

            btnBack.Click += delegate
            {
                btnBack.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
                ClearDriverListImages();
                Application.ProcessStep(false);
            };

            btnTour.Click += delegate
            {
                btnTour.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
                AppInfo.CurrentStep = PassengerStep.Tour;
                Application.DisplayStep();
            };

            // Header height is set to 55 only when AppInfo reports a small screen.
            if (AppInfo.IsSmallScreen())
                imgHeaderBar.LayoutParameters.Height = 55;
        }

        #region Events
		
		private void gallery1_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
            // The step is set before DisplayStep so the confirmation screen is the one shown,
            // after SelectCurrentDriver has filled the reservation.
            AppInfo.CurrentStep = PassengerStep.ConfirmPickUp;
			SelectCurrentDriver();
			Application.DisplayStep();
		}
		
		private void gallery1_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
		{
            _currentDriver = e.Position;
		}
		
		#endregion
		
		#region Methods

        private void ClearMinsAway()
        {
            _driverList.ForEach(c => c.MinsAway = "");
        }

        /// <summary>
        /// Detaches each card's profile bitmap and drops the card reference so the images can be
        /// reclaimed by the collection that follows.
        /// </summary>
        private void ClearDriverListImages()
        {
            if (_driverList != null)
            {
                foreach (RideDriver c in _driverList)
                {
                    if (c.DriverCardView != null)
                    {
                        c.DriverCardView.profileImage.SetImageBitmap(null);
                        c.DriverCardView = null;
                    }
                }
            }

            //Force GC to cleanup resources.
            GC.Collect();
        }
		
		/// <summary>
		/// Example: with _currentDriver 2 the third driver is chosen. With a null or empty list the
		/// static SelectedDriver keeps any earlier value, and that value is still copied into the
		/// reservation.
		/// </summary>
		private void SelectCurrentDriver()
		{
            if (_driverList != null && _driverList.Count > 0)
                DriverSelectAdapter.SelectedDriver = _driverList[_currentDriver];

            if (DriverSelectAdapter.SelectedDriver != null)
            {
                Application.CurrentReservation.DriverID = DriverSelectAdapter.SelectedDriver.DriverID;
                Application.CurrentReservation.Driver.DriverName = DriverSelectAdapter.SelectedDriver.DriverName;
            }
		}
		
        /// <summary>
        /// SetContentView must come first, because the FindViewById lookups search the layout it
        /// inflates.
        /// </summary>
        private void InitializeControls()
        {
            _context.SetContentView(Resource.Layout.SelectDriver);
            imgHeaderBar = _context.FindViewById<ImageView>(Resource.Id.imgHeaderBar);
            llBack = _context.FindViewById<LinearLayout>(Resource.Id.llBack);
            btnBack = _context.FindViewById<Button>(Resource.Id.btnBack);
            lblTitle = _context.FindViewById<TextView>(Resource.Id.txtTitle);
            imgLogo = _context.FindViewById<ImageView>(Resource.Id.imgLogo);
            btnRight = _context.FindViewById<ImageButton>(Resource.Id.btnRight);
            llTour = _context.FindViewById<LinearLayout>(Resource.Id.llTour);
            btnTour = _context.FindViewById<Button>(Resource.Id.btnTour);
            btnNear = _context.FindViewById<Button>(Resource.Id.btnNear);
            imageViewNoAvailability = _context.FindViewById<ImageView>(Resource.Id.imageViewNoAvailability);
			gallery1 = _context.FindViewById<Gallery>(Resource.Id.gallery1);
			txtVersion = _context.FindViewById<TextView>(Resource.Id.txtVersion);
            Application.SetAppTitle(imgLogo, lblTitle);
        }
        #endregion
    }
}
