/*
 * Shows the post-ride rating screen inside the application's shared activity. Show calls
 * FetchFormData first, because that loads the GetRate layout and fills every view field the rest
 * of Show reads. It then dismisses the ride-request view, stops the map timer and clears both
 * app-wide references. For drivers flagged TeldaTiaDriver it binds a charge breakdown of ListItem
 * rows through a GenericAdapter; for other drivers it hides the list. Like and dislike each send
 * the rating with the note text and set a flag in the "RateRide" preferences.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Text;
using Android.Widget;
using Android.OS;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Views;
using System.Net.Sockets;
using Android.Views.InputMethods;

using LanvoDex;

namespace Passenger.Forms
{
	public class RateRide
	{

		/// <summary>
		/// One row of the charge list: the driver row shows the picture and name, while charge rows
		/// show a label and an amount.
		/// </summary>
		public class ListItem : IViewFillable
		{
			public TalraTix.RideDriver Driver { get; set; }
			public string Name { get; set; }
			public string Amount { get; set; }
			public bool LargeFont { get; set; }

			public void FillView(Android.Views.View v)
			{
				TextView lblName = v.FindViewById<TextView>(Resource.Id.lblName);
				lblName.Text = Name;

				TextView lblDescription = v.FindViewById<TextView>(Resource.Id.lblDescription);
				lblDescription.Text = Amount;

				// Both branches set the size, so every row gets an explicit 22sp or 17sp.
				if (LargeFont == true)
				{
					lblName.SetTextSize(Android.Util.ComplexUnitType.Sp, 22);
					lblDescription.SetTextSize(Android.Util.ComplexUnitType.Sp, 22);
				}
				else
				{
					lblName.SetTextSize(Android.Util.ComplexUnitType.Sp, 17);
					lblDescription.SetTextSize(Android.Util.ComplexUnitType.Sp, 17);
				}

				ImageView imgDriver = v.FindViewById<ImageView>(Resource.Id.imgDriver);

				// On the driver row the amount label is hidden and the picture is loaded; on
				// charge rows the image view is hidden instead.
				if (Driver != null)
				{
					lblDescription.Visibility = ViewStates.Gone;

					int def = Passenger.Utils.AppInfo.GetDefaultPictureResourceID(Driver);

					// The key includes the picture's modified date, so a changed picture for the
					// same DriverID produces a new key. Driver.Picture is dereferenced here, so it
					// must be non-null.
					string key = string.Format("GetRate_{0}_{1}", Driver.DriverID, Driver.Picture.PictureModifiedDate);

					Passenger.Utils.ImageManager mgr = new Passenger.Utils.ImageManager(imgDriver, ImageView.ScaleType.FitXy);

					// This assigns to the shared Driver object, so later readers also see the full
					// picture as the thumbnail.
					if (Driver.Thumbnail == null)
						Driver.Thumbnail = Driver.Picture;

					mgr.GetImage(key, Driver.Thumbnail.PictureURL, imgDriver.Resources.GetDrawable(def));

				}
				else
				{
					imgDriver.Visibility = ViewStates.Gone;
				}

			}

		}

        /// <summary>
        /// The adapter's lambda returns this field on each call, so reassigning MyList changes what
        /// the adapter reads.
        /// </summary>
        public List<ListItem> MyList;

        /// <summary>
        /// Static, so one adapter is shared by all instances, and each Show on a TeldaTiaDriver
        /// ride replaces it.
        /// </summary>
        public static GenericAdapter<ListItem> myGenericAdapter;

        Android.App.Activity Context = Application.MyApplication;

        protected ImageView imgHeaderBar;
        protected TextView lblTitle;
        protected ImageView imgLogo;
        protected ListView lvChargeInfo;
        protected TextView lblRate;
        protected TableLayout tblButtons;
        protected ImageButton btnDislike;
        protected ImageButton btnLike;
        protected EditText txtNote;
        protected TextView lblVersion;


        public void Show()
        {
            // Must come first: the view fields stay null until the layout is loaded and looked up.
            FetchFormData();

            Application.LogEvent("Rate Ride View");

            // Dismissed before the reference is cleared; once it is null, the view can no longer
            // be reached here to close it.
            if (Application.MyApplication.RequestRideView != null)
                Application.MyApplication.RequestRideView.Dismiss();

            Application.MyApplication.RequestRideView = null;
            lblVersion.Text = Application.VersionLabel;

            // The timer is stopped before MyMap is set to null, so it is not left running with
            // nothing holding a reference to it.
            if (Application.MyApplication.MyMap != null)
                Application.MyApplication.MyMap.StopTimer();


            Application.MyApplication.MyMap = null;

            if (Application.CurrentReservation.Driver.GPS.TeldaTiaDriver == true)
            {
                MyList = new List<ListItem>();

                ListItem item = new ListItem()
                {
                    Name = Application.CurrentReservation.Driver.DriverName,
                    Driver = Application.CurrentReservation.Driver,
                    LargeFont = true,
                };
                MyList.Add(item);

                // The amount shown is always the subtotal; only the label changes. For example,
                // with a fare of 20.00 and a subtotal of 18.00, the row reads "Subtotal:"
                // "$18.00".
                string name = "Fare:";

                if (Application.CurrentReservation.RideEndedFare != Application.CurrentReservation.RideEndedSubTotal)
                    name = "Subtotal:";

                // "n2" gives two decimals with group separators under the current culture, for
                // example 1234.5 becomes "$1,234.50".
                MyList.Add(new ListItem() { Name = name, Amount = "$" + Application.CurrentReservation.RideEndedSubTotal.ToString("n2") });

                MyList.Add(new ListItem() { Name = "Service and Tip Fee:", Amount = "$" + Application.CurrentReservation.RideEndedServiceTipFee.ToString("n2") });

                // The promotion row is added only for a non-zero discount.
                if (Application.CurrentReservation.RideEndedDiscount != 0)
                    MyList.Add(new ListItem() { Name = "Promotion:", Amount = "$" + Application.CurrentReservation.RideEndedDiscount.ToString("n2") });

                MyList.Add(new ListItem() { Name = "Total:", Amount = "$" + Application.CurrentReservation.RideEndedTotalCharge.ToString("n2"), LargeFont = true });

                myGenericAdapter = new GenericAdapter<ListItem>(Context, Resource.Layout.GetRateCharge, new Func<IList<ListItem>>(() =>
                {
                    return MyList;
                }),
                true
                );

                lvChargeInfo.Adapter = myGenericAdapter;
            }
            else
            {
                lvChargeInfo.Visibility = ViewStates.Gone;
            }

            var wording = Context.Resources.GetText(Resource.String.GetRateTitle);
            // The resource text is a format pattern whose {0} receives the driver's name.
            lblRate.Text = string.Format(wording, Application.CurrentReservation.Driver.DriverName);

            btnLike.SetBackgroundResource(Resource.Drawable.LikeRide);
            btnDislike.SetBackgroundResource(Resource.Drawable.DislikeRide);

            btnLike.Click += (c, e) =>
                {

                    btnLike.PerformHapticFeedback(Android.Views.FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
                    Application.HideKeyboard(txtNote);

                    Passenger.Utils.AppInfo.RateRide(true, txtNote.Text);

                    // The flag is stored in private preferences, and Commit writes it
                    // synchronously. Like and dislike use separate keys, so both can end up true.
                    ISharedPreferences p = Context.GetSharedPreferences("RateRide", FileCreationMode.Private);
                    ISharedPreferencesEditor s = p.Edit();
                    s.PutBoolean("LikedRide", true);
                    s.Commit();
                };

            btnDislike.Click += (c, e) =>
            {
                btnDislike.PerformHapticFeedback(Android.Views.FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
                Application.HideKeyboard(txtNote);

                Passenger.Utils.AppInfo.RateRide(false, txtNote.Text);

                ISharedPreferences p = Context.GetSharedPreferences("RateRide", FileCreationMode.Private);
                ISharedPreferencesEditor s = p.Edit();
                s.PutBoolean("DislikedRide", true);
                s.Commit();
            };

            if (Passenger.Utils.AppInfo.IsSmallScreen())
            {
                // Layout heights are in pixels, so small screens get a fixed 55-pixel header bar.
                imgHeaderBar.LayoutParameters.Height = 55;
            }
        }

        private void FetchFormData()
        {
            // Replaces the activity's whole content, so every FindViewById below resolves against
            // the GetRate layout.
            Context.SetContentView(Resource.Layout.GetRate);

            //Fetch the views we need to access later
            imgHeaderBar = Context.FindViewById<ImageView>(Resource.Id.imgHeaderBar);
            lblTitle = Context.FindViewById<TextView>(Resource.Id.lblTitle);
            imgLogo = Context.FindViewById<ImageView>(Resource.Id.imgLogo);

            lvChargeInfo = Context.FindViewById<ListView>(Resource.Id.lvChargeInfo);
            lblRate = Context.FindViewById<TextView>(Resource.Id.lblRate);
            tblButtons = Context.FindViewById<TableLayout>(Resource.Id.tlButtons);
            btnDislike = Context.FindViewById<ImageButton>(Resource.Id.btnDislike);
            btnLike = Context.FindViewById<ImageButton>(Resource.Id.btnLike);
            txtNote = Context.FindViewById<EditText>(Resource.Id.txtNote);
            lblVersion = Context.FindViewById<TextView>(Resource.Id.lblVersion);

            Application.SetAppTitle(imgLogo, lblTitle);
        }
    }
}
