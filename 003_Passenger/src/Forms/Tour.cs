/*
 * Builds and shows an introductory tour screen on the shared application activity. LoadControls
 * sets the layout and binds the widgets, then Show fills a list of tour cards and hands it to the
 * gallery through an adapter. The profile card is added only when the app is not a fleet app. Show
 * must run before the start button can act, since Show attaches its click handler. A click
 * releases the gallery, records and saves once that the tour was seen, and advances the
 * application's step processing.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using LanvoDex;

using Passenger;
using Passenger.Utils;

namespace Passenger.Forms
{
    public class Tour
    {
        /// <summary>
        /// The content view is set on this shared activity and all views are looked up on it, so
        /// showing the tour replaces whatever that activity was displaying.
        /// </summary>
        Activity ActivityLink = Application.MyApplication;

        protected ImageView imgHeaderBar;
        protected ImageView imgLogo;
        protected TextView lblTitleBar;
        protected ImageButton btnStart;
        protected TextView lblTitle;
        List<TourItem> TourItems = null;
        protected Gallery gallery1;
        protected TextView txtVersion;

        // public methods
        public void Show()
        {
            // Must come before anything touches the widget fields, which stay null until
            // LoadControls assigns them.
            LoadControls(); // load the controls first so we can get the correct app title

            Application.LogEvent( "ActivityTour.create()" );

            txtVersion.Text = Application.VersionLabel;

            TourItems = new List<TourItem>();

            TourItem tourItem;

            // Fleet apps get five cards and other builds get six, with the profile card first.
            if( !Application.IsFleetApp )
            {
                // get rides things
                tourItem = new TourItem();
                tourItem.ImageID = 2130837688;
                tourItem.Title = "Setup your profile";
                tourItem.Message = "Enter your profile information and make sure your email is valid";
                TourItems.Add( tourItem );
            }

            // general things
            tourItem = new TourItem();
            tourItem.ImageID = 2130837689;
            tourItem.Title = "Register with a fleet";
            tourItem.Message = "To setup an account you need to register with a fleet";
            TourItems.Add( tourItem );

            tourItem = new TourItem();
            tourItem.ImageID = 2130837690;
            tourItem.Title = "Get a ride now";
            tourItem.Message = "Select your pick-up location and request a taxi";
            TourItems.Add( tourItem );

            tourItem = new TourItem();
            tourItem.ImageID = 2130837691;
            tourItem.Title = "Prepare payment";
            tourItem.Message = "Come prepared to pay a credit card, cash or voucher number";
            TourItems.Add( tourItem );

            tourItem = new TourItem();
            tourItem.ImageID = 2130837692;
            tourItem.Title = "Request status";
            tourItem.Message = "View the status of your requests and ride";
            TourItems.Add( tourItem );

            tourItem = new TourItem();
            tourItem.ImageID = 2130837693;
            tourItem.Title = "Schedule a pickup";
            tourItem.Message = "Start by entering your pickup location, destination and date/time";
            TourItems.Add( tourItem );

            // The lambda reads the TourItems field each time it is invoked, so it returns whatever
            // list the field holds at that moment.
            gallery1.Adapter = new GenericAdapter<TourItem>( ActivityLink, 2130903085, () => { return TourItems; } );

            gallery1.SetSpacing( 10 );

            btnStart.SetBackgroundResource( 2130837539 );
            btnStart.Click += BtnStart_Click;

            // On small screens the header bar's layout height is set to 55 pixels instead of its
            // layout value.
            if( Utils.AppInfo.IsSmallScreen() )
            {
                imgHeaderBar.LayoutParameters.Height = 55;
            }
        }

        void LoadControls()
        {
            // SetContentView replaces the activity's view tree, so the FindViewById calls below
            // resolve against the tour layout.
            ActivityLink.SetContentView( 2130903084 );

            imgHeaderBar = ActivityLink.FindViewById<ImageView>( Resource.Id.imgHeaderBar );
            imgLogo = ActivityLink.FindViewById<ImageView>( Resource.Id.imgLogo );
            lblTitleBar = ActivityLink.FindViewById<TextView>( Resource.Id.lblTitleBar );
            btnStart = ActivityLink.FindViewById<ImageButton>( Resource.Id.btnStart );
            lblTitle = ActivityLink.FindViewById<TextView>( Resource.Id.lblTitle );
            gallery1 = ActivityLink.FindViewById<Gallery>( Resource.Id.gallery1 );
            txtVersion = ActivityLink.FindViewById<TextView>( Resource.Id.txtVersion );

            Application.SetAppTitle( imgLogo, lblTitleBar );
        }

        void BtnStart_Click( object sender, System.EventArgs e )
        {
            // IgnoreGlobalSetting makes the tap give feedback even when haptic feedback is turned
            // off system-wide.
            btnStart.PerformHapticFeedback( FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting );
            gallery1.Dispose();
            GC.Collect();

            // The flag is saved only on its first change, so later starts skip the device write.
            if( !Application.CurrentFileInfo.TourDisplayed )
            {
                Application.CurrentFileInfo.TourDisplayed = true;
                Application.SaveFileInfoToDevice();
            }
            // Passes control back to the application's step processing, which decides what comes
            // after the tour.
            Application.ProcessStep( true );
        }
    }
}
