/*
 * Shows the screen for when no cars are available, labelling a button with the best known pickup
 * location. The layout is set and its views are bound first, then the Back handler is attached and
 * the label is computed. Back hands control back to the step flow through ProcessStep(false).
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;

namespace Passenger.Forms
{
    public class NoCarsAvailable
    {
        private Activity activity = Application.MyApplication;

        protected ImageView imgHeaderBar;
        protected LinearLayout llBack;
        protected Button btnBack;
        protected TextView lblTitle;
        protected ImageView imgLogo;
        protected Button btnNear;
        protected ImageView imageViewNoAvailability;
        protected TextView txtVersion;

        /// <summary>
        /// Gives haptic feedback on tap, then advances the step flow with false.
        /// </summary>
        void btnBack_Click(object c, EventArgs e)
        {
            btnBack.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
            Application.ProcessStep(false);
        }

        public void Show()
        {
            MyBlockSetup();

            btnBack.Click += btnBack_Click;

            // The default label is the part of the current address before the first comma: "X, Y"
            // gives "X".
            String Street = Application.CurrentAddress.Address.Split(',')[0];

            TalraTix.RideReservation CurrentReservation = Application.CurrentReservation;
            // A pickup address on the current reservation takes priority. Its place name wins when
            // present; otherwise its street is used, but only if non-empty, so the comma-split
            // default survives a blank street.
            if (CurrentReservation != null && CurrentReservation.PickUpAddress != null)
            {
                if (LanvoDex.StringUtils.IsNullOrEmpty(CurrentReservation.PickUpAddress.PlaceName))
                {
                    if (!LanvoDex.StringUtils.IsNullOrEmpty(CurrentReservation.PickUpAddress.Street))
                    {
                        Street = CurrentReservation.PickUpAddress.Street;
                    }
                }
                else
                {
                    Street = CurrentReservation.PickUpAddress.PlaceName;
                }
            }


            btnNear.Text = Street;

        }

        /// <summary>
        /// Inflates the no-cars layout, binds its views, and lets the application fill in the logo
        /// and title.
        /// </summary>
        private void MyBlockSetup()
        {
            activity.SetContentView(Resource.Layout.NoCarsAvailableView);

            imgHeaderBar = activity.FindViewById<ImageView>(Resource.Id.HeaderBar);
            llBack = activity.FindViewById<LinearLayout>(Resource.Id.llBack);
            btnBack = activity.FindViewById<Button>(Resource.Id.btnBack);
            lblTitle = activity.FindViewById<TextView>(Resource.Id.lblTitle);
            imgLogo = activity.FindViewById<ImageView>(Resource.Id.imgLogo);
            btnNear = activity.FindViewById<Button>(Resource.Id.btnNear);
            imageViewNoAvailability = activity.FindViewById<ImageView>(Resource.Id.imageViewNoAvailability);
            txtVersion = activity.FindViewById<TextView>(Resource.Id.txtVersion);
            Application.SetAppTitle(imgLogo, lblTitle);
        }
    }
}
