/*
 * Shows the passenger's ride map: the driver's pin, the pick-up and drop-off pins, the driver's
 * details, a two-digit distance readout, and the cancel and call buttons. Show binds the views,
 * moves the shared MapView into this layout, draws the pins and starts a System.Timers timer. The
 * timer replays simulated GPS points every second or polls the driver's location every six
 * seconds, then redraws pins and distance on the UI thread. UpdatePage acts once per change of the
 * reservation's alert code, through HandlePushAlert. State is shared through Application's static
 * members and this class's static map and pick-up overlay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using Android.Views;
using System.Timers;
using Java.Lang;
using Java.IO;
using Android.Locations;
using TalraTix;
using LanvoDex.GPS;
using Android.GoogleMaps;
using Passenger.Enums;
using LanvoDex;
using Passenger.Views;
using Android.Net;
using Passenger.Utils;

namespace Passenger.Forms
{
    /// <summary>
    /// Map form for displaying driver info, driver location and status
    /// Contact driver
    /// Cancel ride
    /// </summary>
    public partial class Map
    {
        #region CLASS: My Overlay
        /// <summary>
        /// My custom map overlay
        /// </summary>
        public partial class MyOverlay : ItemizedOverlay
        {
            #region FIELDS
            /// <summary>
            /// Holds the single item added by the constructor, so Size is 1 and index 0 is the only
            /// valid index for CreateItem and OnTap.
            /// </summary>
            List<OverlayItem> m_Overlays = new List<OverlayItem>();
            /// <summary>
            /// Created on the first tap and reused on every later tap; see OnTap.
            /// </summary>
            public BalloonOverlayView<OverlayItem> BalloonView;
            /// <summary>
            /// True when OnTap reuses an existing balloon, which then only gets new layout
            /// parameters instead of being added to the map again.
            /// </summary>
            public bool isRecycled = false;
            #endregion

            #region MEMBER VARIABLES
            /// <summary>
            /// Set by DisplayMessage, shown by the next OnTap, then cleared to an empty string.
            /// </summary>
            private string m_Message;
            private Drawable m_Marker;
            /// <summary>
            /// Marks the moving driver pin, as opposed to the address pins. DisplayMapItems uses it
            /// to decide which MyOverlay instances to drop before each redraw.
            /// </summary>
            private bool m_IsDriver;

            public bool IsDriver
            {
                get { return m_IsDriver; }
            }
            #endregion

            /// <summary>
            /// Degrees are turned into the integer microdegrees GeoPoint expects. For example,
            /// 40.712776 becomes 40712776; the cast truncates toward zero. BoundCenterBottom
            /// anchors the marker's bottom centre on the point. Populate must run after the item is
            /// added so the base class reads Size and CreateItem.
            /// </summary>
            public MyOverlay(Drawable pMarker, decimal pLatitude, decimal pLongitude, string pTitle, string pSnippet, bool pIsDriver)
                : base(BoundCenterBottom(pMarker))
            {
                m_Marker = pMarker;
                m_IsDriver = pIsDriver;
                m_Overlays.Add(new OverlayItem(new GeoPoint((int)(pLatitude * 1000000), (int)(pLongitude * 1000000)), pTitle, pSnippet));
                Populate();
            }

            #region METHOD: Overrides
            /// <summary>
            /// CreateItem
            /// </summary>
            /// <param name="i"></param>
            /// <returns></returns>
            protected override Java.Lang.Object CreateItem(int i)
            {
                return m_Overlays[i];
            }

            /// <summary>
            /// Size
            /// </summary>
            /// <returns></returns>
            public override int Size()
            {
                return m_Overlays.Count();
            }

            /// <summary>
            /// DisplayMessage
            /// </summary>
            /// <param name="pMsg"></param>
            public void DisplayMessage(string pMsg)
            {
                // Stores the message for OnTap to show with the single item. This opens the
                // balloon as if the pin had been tapped.
                m_Message = pMsg;
                OnTap(0);
            }
            #endregion

            #region METHOD: Draw
            public override void Draw(Canvas canvas, MapView mapView, bool shadow)
            {
                base.Draw(canvas, mapView, false);     // passing false instead of the correct value of the parameter  
            }
            #endregion

            #region METHOD: OnTap
            /// <summary>
            /// OnTap
            /// </summary>
            /// <param name="index"></param>
            /// <returns></returns>
            protected override bool OnTap(int index)
            {
                // A single shared balloon view serves this overlay. The first tap builds it with
                // the marker's height so it sits above the pin; later taps reuse it.
                OverlayItem item = m_Overlays[index];
                if (BalloonView != null)
                {
                    isRecycled = true;
                }
                else
                {
                    // Build View
                    BalloonView = new BalloonOverlayView<OverlayItem>(Application.MyApplication, m_Marker.Bounds.Height());
                    isRecycled = false;
                }

                // Configure the balloon overlay.
                BalloonView.SetData(item, m_Message);
                // Cleared once handed to the balloon, so a later plain tap shows no leftover
                // message.
                m_Message = "";
                BalloonView.Visibility = ViewStates.Visible;
                // -2 is WRAP_CONTENT for both sizes, and 81 is Android's Gravity bottom (80)
                // combined with center-horizontal (1). ModeMap pins the balloon to the item's geo
                // point, so it moves with the map.
                MapView.LayoutParams LayoutParameters = new MapView.LayoutParams(-2, -2, item.Point, 81);
                LayoutParameters.Mode = MapView.LayoutParams.ModeMap;

                if (!isRecycled)
                {
                    // Add the balloon view to the map
                    map.AddView(BalloonView, LayoutParameters);
                }
                else
                {
                    // Recycled -> Update layout with new values
                    BalloonView.LayoutParameters = LayoutParameters;
                }

                return true;
            }
            #endregion
        }
        #endregion

        #region MEMBER VARIABLES
        /// <summary>
        /// System.Timers timer; Elapsed runs on a thread-pool thread, which is why view updates
        /// from it go through RunOnUiThread.
        /// </summary>
        Timer timer;
        /// <summary>
        /// Set by DisplayReservation to the reservation's own Driver object. GPS written here by
        /// the timer is therefore what DisplayMapItems reads from CurrentReservation.Driver.GPS,
        /// while that reference is unchanged.
        /// </summary>
        RideDriver m_RideDriver;
        /// <summary>
        /// Set once the ride has started; from then on every timer tick recentres the map on the
        /// driver.
        /// </summary>
        bool centerDriverMap = false;
        /// <summary>
        /// Set with centerDriverMap when a drop-off pin is added. Both together make the distance
        /// readout measure driver to drop-off instead of pick-up to driver.
        /// </summary>
        bool centerToPinUp = false;
        /// <summary>
        /// Last alert code UpdatePage acted on. Show resets it to NotSet so the first UpdatePage
        /// after Show runs in full.
        /// </summary>
        PushMessageCodes lastRecordedPushAlert = PushMessageCodes.NotSet;

        /// <summary>
        /// Static, so the pick-up pin survives across Map instances until DismissDriverArriveAlert
        /// removes it.
        /// </summary>
        static MyOverlay myPickUpOverlay, myDropOffOverlay;
        MyOverlay myDriverOverlay;
        Activity activity = Application.MyApplication;
        #endregion

        #region CONTROLS
        /// <summary>
        /// One MapView is shared by every Map instance; PageInit takes it from Application.Map the
        /// first time and reparents it on each Show.
        /// </summary>
        protected static MapView map;
        public Button btnCancel;
        protected ImageView imgHeaderBar;
        protected ImageView imgLogo;
        protected TextView lblTitle;
        protected ImageButton btnCallDriver;
        protected LinearLayout llBack;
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
        protected RelativeLayout rlDistanceInfo;
        protected ImageView imgFooterBar;
        protected TextView lblAsOf;
        protected LinearLayout llMiles;
        protected ImageView imgMilesNum1;
        protected ImageView imgMilesNum2;
        protected TextView lblMiles;
        protected TextView lblVersion;
        #endregion

        #region METHODS
        /// <summary>
        /// Dismiss Driver Arrived, if the users is on other pages away from Map Page.
        /// </summary>
        public static void DismissDriverArrived()
        {
            if (Application.MyApplication.DriverArrivedView != null)
            {
                // The loop body ends in break, so it dismisses the view at most once and clears
                // the shared reference so later null checks see it gone.
                while (Application.MyApplication.DriverArrivedView != null)
                {
                    Application.MyApplication.DriverArrivedView.Dismiss();
                    Application.MyApplication.DriverArrivedView = null;
                    break;
                }
            }
        }

        private void HandlePushAlert(PushMessageCodes pAlertCode)
        {
            // Each handled code returns early. Any other code falls through to the reload below.
            switch (pAlertCode)
            {
                case PushMessageCodes.DriverArrived:
                    DisplayDriverArrived();
                    return;
                case PushMessageCodes.RideInProgress:
                    RideStarted();
                    return;
                case PushMessageCodes.ChargingCard: // Note: Payment is being made using credit card.
                    HideCancelButton();
                    return;
                case PushMessageCodes.RateRide:
                // Ends tracking: stops the timer and clears MyMap. Any tick that still fires then
                // sees MyMap null and stops for good. After that the rating step is shown.
                case PushMessageCodes.RideComplete:
                    StopTimer();

                    // Stop Display Map
                    Application.MyApplication.MyMap = null;
                    AppInfo.CurrentStep = PassengerStep.RateRide;
                    Application.DisplayStep();

                    return;
            }

            // Runs only for codes not handled above and only while the reservation holds code 0.
            // It reloads reservations synchronously and calls UpdatePage again. If the code is
            // still 0, that call matches lastRecordedPushAlert and returns at once, which ends the
            // recursion.
            if (Application.CurrentReservation.PushAlertCode == 0)
            {
                Application.MyProfile.GetReservationsByAlertCodeSync(PushMessageCodes.DriverEnRoute);
                UpdatePage();
            }
        }
        #endregion

        #region FINALIZERS
        /// <summary>
        /// Finalizer
        /// </summary>
        ~Map()      // Ensure to stop when finalized.
        {
            // The finalizer can run on the finalizer thread, so it only stops the timer and clears
            // MyMap, when it is still this map, without touching views.
            if (timer != null)
            {
                timer.Stop();
                timer = null;
            }

            // Stop Display Map
            if (Application.MyApplication.MyMap == this)
                Application.MyApplication.MyMap = null;
        }
        #endregion

        #region CTOR
        /// <summary>
        /// Display the simulated and driver real GPS
        /// </summary>
        public void Show()
        {
            // Must run first: it inflates the layout and binds every view used below, and it
            // attaches the shared map.
            PageInit();

            // Initialize variables
            lastRecordedPushAlert = PushMessageCodes.NotSet;

            // Display the driver's information.
            if (Application.CurrentReservation.Driver != null)
            {
                // When the driver has no TeldaTiaDriver tracking and the code is DriverEnRoute, a
                // separate map without tracking is shown instead and this page is not set up.
                if (!Application.CurrentReservation.Driver.GPS.TeldaTiaDriver &&
                    Application.CurrentReservation.PushAlertCode == (int)PushMessageCodes.DriverEnRoute)
                {
                    // This form is left untouched, and no timer is created in this case.
                    MapNoTracking noTrackingMap = new MapNoTracking();
                    noTrackingMap.Show();

                    return;
                }

                // Sets m_RideDriver, which CenterToNearbyOverlays needs to frame both points.
                // Without a driver, that method clears the map and returns without centring.
                DisplayReservation(Application.CurrentReservation);
            }

            DismissRequestRideView();
            lblVersion.Text = Application.VersionLabel;

            #region DISPLAY DRIVER AND PASSENGER MARKERS ON THE MAP.
            // Clears all overlays and child views, so it must come before the pins are added.
            // DisplayMapItems then adds the driver pin, followed by the pick-up pin.
            CenterToNearbyOverlays();
            DisplayMapItems();
            AddPassengerPickUpOverlay(map);
            #endregion DISPLAY DRIVER AND PASSENGER MARKERS ON THE MAP.

            Application.LogEvent(string.Format("Page Loaded: {0}", lblDriverStatus.Text));

            // Simulated points are replayed one per second; real driver positions are polled every
            // six seconds.
            if (Application.MySimulatedGPSData.Count > 0)
            {
                // simulate GPS
                timer = new System.Timers.Timer(1000);
            }
            else
            {
                // poll driver's GPS
                timer = new System.Timers.Timer(6000);
            }

            timer.Elapsed += timer_Elapsed;
            timer.Start();

            // Applies the current alert code straight away instead of waiting for the first tick.
            UpdatePage();

            if (AppInfo.IsSmallScreen())
            {
                // Height is set in pixels through the existing layout parameters.
                imgHeaderBar.LayoutParameters.Height = 55;
            }
        }
        #endregion

        #region METHOD: DismissRequestRideView
        /// <summary>
        /// Called from Show, from UpdatePage and on every timer tick, so a leftover request-ride
        /// dialog is closed wherever the map is reached from.
        /// </summary>
        private static void DismissRequestRideView()
        {
            if (Application.MyApplication.RequestRideView != null)
            {
                Application.MyApplication.RequestRideView.Dismiss();
                Application.MyApplication.RequestRideView = null;
            }
        }
        #endregion

        #region METHOD: btnCancel
        /// <summary>
        /// btnCancel_Click
        /// </summary>
        /// <param name="sender"></param>
        void btnCancel_Click(object sender, EventArgs e)
        {
            // Disabled before CancelRide opens, so a quick second tap cannot open another one. It
            // is not re-enabled here.
            this.btnCancel.Enabled = false;

            // Vibrate on click.
            this.btnCancel.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);

            new CancelRide().Show();
        }

        /// <summary>
        /// Hide the cancel button after driver arrives.
        /// </summary>
        public void HideCancelButton()
        {
            this.btnCancel.Visibility = ViewStates.Gone;
        }
        #endregion

        #region btnCallDriver_Click
        /// <summary>
        /// btnCallDriver_Click
        /// </summary>
        /// <param name="sender"></param>
        public void btnCallDriver_Click(object sender, EventArgs e)
        {
            // Vibrate on click.
            this.btnCallDriver.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);

            // The intent carries a tel: URI built from the driver's cell number of the last
            // DisplayReservation, and is started from the application's activity.
            Intent intent = new Intent("DriverContact.action");
            intent.SetData(Android.Net.Uri.Parse(string.Format("tel:{0}", m_RideDriver.DriverCell)));

            // Call a phone number via Android
            Application.MyApplication.StartActivity(intent);
        }
        #endregion

        #region METHOD: UpdatePage
        /// <summary>
        /// Update the page if ride status has changed.
        /// </summary>
        public void UpdatePage()
        {
            // These first two steps run on every call, even when the alert code has not changed.
            llDriverInfo.Visibility = ViewStates.Visible;
            DismissRequestRideView();

            PushMessageCodes pAlert = (PushMessageCodes)Application.CurrentReservation.PushAlertCode;
            // Acts once per distinct code. Repeated ticks or pushes carrying the same code only
            // refresh the driver info visibility.
            if (pAlert == lastRecordedPushAlert)
            {
                return;
            }

            lastRecordedPushAlert = pAlert;
            if (pAlert != PushMessageCodes.DriverArrived)
            {
                // The arrival dialog is closed on the UI thread for any code other than
                // DriverArrived, so it does not stay up after the ride moves on.
                Application.MyApplication.RunOnUiThread(() =>
                {
                    if (Application.MyApplication.DriverArrivedView != null)
                    {
                        Application.MyApplication.DriverArrivedView.Dismiss();
                        Application.MyApplication.DriverArrivedView = null;
                    }
                });
            }

            if (Application.MyApplication.RequestRideView != null)
            {
                Application.MyApplication.RunOnUiThread(() =>
                {
                    Application.MyApplication.RequestRideView.Dismiss();
                    Application.MyApplication.RequestRideView = null;
                });
            }

            Application.LogEvent(string.Format("Page Update: {0}", pAlert.ToString()));
            // The labels are refreshed before HandlePushAlert, so status or alert text is current
            // when a dialog opens or the page changes.
            DisplayReservation(Application.CurrentReservation);
            HandlePushAlert(pAlert);
        }

        /// <summary>
        /// Displaying Driver Arrived Alert UI
        /// </summary>
        private void DisplayDriverArrived()
        {
            // Kept on the application so DismissDriverArrived and UpdatePage can close it from
            // other pages.
            Application.MyApplication.DriverArrivedView = new Views.DriverArrived(this);
            Application.MyApplication.DriverArrivedView.Show(Application.CurrentReservation.Driver);
        }

        /// <summary>
        /// Rider is not on-board.   Driver didn't answer.
        /// </summary>
        private void DisplayRiderNoShow()
        {
            AlertView alertView = new AlertView("Rider No Show", "Rider is not on-board.   Driver didn't answer.");
            alertView.Show(false, true);
        }

        /// <summary>
        /// Ride has started.
        /// </summary>
        public void RideStarted()
        {
            // The overlay and view changes in DismissDriverArriveAlert must run on the UI thread,
            // so it is posted there.
            Application.MyApplication.RunOnUiThread(DismissDriverArriveAlert);
        }
        #endregion

        #region METHOD: Timer_Elapsed
        /// <summary>
        /// Timer_Elapsed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopped for the length of the tick so slow work cannot overlap the next Elapsed.
            // Every return before the final Start leaves polling stopped until StartTimer or a new
            // Show.
            timer.Stop();

            if (Application.MyApplication.MyMap == null)
            {
                timer.Stop();
                return;
            }

            DismissRequestRideView();

            GPSInfo CurrentGPSLocation;
            if (Application.MySimulatedGPSData.Count > 0)    // Developer Mode
            {
                // Developer mode consumes the list front to back, one point per tick. When it is
                // empty, later ticks switch to polling the driver.
                CurrentGPSLocation = Application.MySimulatedGPSData[0];
                Application.MySimulatedGPSData.RemoveAt(0);
                m_RideDriver.GPS = CurrentGPSLocation;
                Application.MyApplication.RunOnUiThread(() =>
                {
                    DisplayMapItems();
                    RefreshMap();
                });
            }
            else
            {
                // The location request uses a RideDriver built by GetDriver. Polling ends when
                // there is no reservation or it has no driver ID yet.
                RideDriver driver = Application.CurrentReservation == null ? null : GetDriver();
                if (Application.CurrentReservation == null || driver == null)
                {
                    timer.Stop();
                    return;
                }
                if (Application.CurrentReservation.DriverID == 0)
                {
                    timer.Stop();
                    return;
                }

                CurrentGPSLocation = driver.GetDriverLocation();
                // A latitude plus longitude of zero is treated as no fix, and the old position is
                // kept.
                if (CurrentGPSLocation != null && CurrentGPSLocation.Longitude + CurrentGPSLocation.Latitude != 0)
                {
                    m_RideDriver.GPS = CurrentGPSLocation;
                    Application.MyApplication.RunOnUiThread(() =>
                    {
                        DisplayMapItems();
                        RefreshMap();
                    });

                    // Server may send the alert code with the location
                    if (!StringUtils.IsNullOrEmpty(CurrentGPSLocation.Message) &&
                        CurrentGPSLocation.Message.ToUpper().Contains("PUSHALERTCODE"))
                    {
                        // The code is taken as the text after the first '='. For example,
                        // "PushAlertCode=5" gives 5. It is processed only when it differs from the
                        // stored code, and the stored code is updated first.
                        int AlertCode = Convert.ToInt32(CurrentGPSLocation.Message.Split('=')[1]);
                        if (AlertCode != Application.CurrentReservation.PushAlertCode)
                        {
                            timer.Stop();
                            Application.CurrentReservation.PushAlertCode = AlertCode;
                            var pmc = new PushMessageController();
                            pmc.AlertCode = (PushMessageCodes)AlertCode;
                            Application.MyApplication.RunOnUiThread(() => pmc.ProcessAlert());
                            timer.Start();
                        }
                    }
                }
            }

            // Once the ride has started (centerDriverMap), the map follows the driver on every
            // tick, on the UI thread.
            if (centerDriverMap)
            {
                // The driver's position is read again when the posted action runs on the UI
                // thread, not at the moment of posting.
                Application.MyApplication.RunOnUiThread(() => SimulateGPS(m_RideDriver.GPS));
            }

            timer.Start();
        }
        #endregion

        #region SimulateGPS
        private void SimulateGPS(GPSInfo myGPSInfo)
        {
            // Uses the E6 integer coordinates the GPS info already provides, then redraws.
            map.Controller.SetCenter(new GeoPoint(myGPSInfo.LatitudeE6, myGPSInfo.LongitudeE6));
            map.Invalidate();
        }
        #endregion

        #region METHOD: GetDriver
        /// <summary>
        /// Gets the driver.
        /// </summary>
        /// <returns></returns>
        private RideDriver GetDriver()
        {
            // A fresh request object: the driver ID from m_RideDriver, or from the reservation
            // when that is 0, plus a one-item reservation list carrying the current reservation
            // number.
            RideDriver driver = new RideDriver();
            driver.DriverID = m_RideDriver.DriverID;
            if (driver.DriverID == 0)
            {
                if (Application.CurrentReservation.DriverID != 0)
                {
                    driver.DriverID = Application.CurrentReservation.DriverID;
                }
            }

            driver.ReservationList = new List<RideReservation>();
            driver.ReservationList.Add(new RideReservation());
            driver.ReservationList[0].ReservationNo = Application.CurrentReservation.ReservationNo;

            return driver;
        }
        #endregion

        #region METHOD: RefreshMap
        /// <summary>
        /// Refresh the map.
        /// </summary>
        public void RefreshMap()
        {
            // PostInvalidate queues a redraw and may be called off the UI thread.
            map.PostInvalidate();
        }
        #endregion

        #region METHOD: DisplayReservation
        private void DisplayReservation(RideReservation myRideReservation)
        {
            // The same Driver object is kept, so later GPS updates through m_RideDriver show up on
            // the reservation too.
            m_RideDriver = myRideReservation.Driver;

            lblDriverName.Text = myRideReservation.Driver.DriverName;
            lblFleetName.Text = myRideReservation.Driver.Fleet;

            if (StringUtils.IsNullOrEmpty(lblFleetName.Text))
            {
                lblFleetName.Visibility = ViewStates.Gone;
            }
            else
            {
                lblFleetName.Visibility = ViewStates.Visible;
            }

            // With both parts empty, the formatted text is a single space, which Trim turns into
            // an empty string, so the first branch below applies. For example, "Black" and "Sedan"
            // give "Black Sedan".
            lblVehicleColorAndType.Text = string.Format("{0} {1}", myRideReservation.Driver.VehicleColor, myRideReservation.Driver.VehicleType).Trim();

            // With no colour or type, that label shows the vehicle number instead. lblVehicleNo
            // then carries the status, or the push alert if there is one, and the separate status
            // label is hidden.
            if (StringUtils.IsNullOrEmpty(lblVehicleColorAndType.Text))
            {
                lblVehicleColorAndType.Text = string.Format("Vehicle #: {0}", myRideReservation.Driver.VehicleNo);
                lblVehicleNo.Text = Application.CurrentReservation.Status;

                if (!StringUtils.IsNullOrEmpty(Application.CurrentReservation.PushAlert))
                {
                    // If PushAlert, show as driver's message/status
                    lblVehicleNo.Text = Application.CurrentReservation.PushAlert;
                    // Takes the status label's current colour, so the alert text looks like a
                    // status line.
                    lblVehicleNo.SetTextColor(new Android.Graphics.Color(lblDriverStatus.CurrentTextColor));
                }

                lblDriverStatus.Visibility = ViewStates.Gone;
            }
            else if (StringUtils.IsNullOrEmpty(myRideReservation.Driver.VehicleNo))
            {
                lblVehicleNo.Text = Application.CurrentReservation.Status;

                if (!StringUtils.IsNullOrEmpty(Application.CurrentReservation.PushAlert))
                {
                    // If PushAlert, show as driver's message/status
                    lblVehicleNo.Text = Application.CurrentReservation.PushAlert;
                    lblVehicleNo.SetTextColor(new Android.Graphics.Color(lblDriverStatus.CurrentTextColor));
                }

                lblDriverStatus.Visibility = ViewStates.Gone;
            }
            else
            {
                // Full driver info: vehicle number in its own label, and status or push alert in
                // the status label.
                lblVehicleNo.Text = string.Format("VehicleNo: {0}", myRideReservation.Driver.VehicleNo);
                lblDriverStatus.Text = Application.CurrentReservation.Status;

                if (!StringUtils.IsNullOrEmpty(Application.CurrentReservation.PushAlert))
                {
                    // If PushAlert, show on top as driver's message/status
                    lblDriverStatus.Text = Application.CurrentReservation.PushAlert;
                    lblDriverStatus.SetTextColor(new Android.Graphics.Color(lblDriverStatus.CurrentTextColor));
                }
            }
        }
        #endregion

        #region METHOD: Timer Stop and Start
        /// <summary>
        /// Stops Timer: Timer must stop when moving away.
        /// </summary>
        public void StopTimer()
        {
            // Safe to call before Show has created the timer. Used when leaving the page and by
            // HandlePushAlert at ride end.
            if(timer != null)
            {
                timer.Stop();
            }
        }

        /// <summary>
        /// Start Timer: Timer called when resuming.
        /// </summary>
        public void StartTimer()
        {
            // Resumes the existing timer only; a timer is created only by Show.
            if (timer != null)
            {
                timer.Start();
            }
        }
        #endregion

        #region METHOD: CenterToNearbyOverlays
        /// <summary>
        /// Center the map to Driver and Passenger.
        /// </summary>
        private void CenterToNearbyOverlays()
        {
            // Starts from an empty map each time, removing pins and any balloon view left from an
            // earlier show.
            map.Overlays.Clear();
            map.RemoveAllViews();

            map.Clickable = true;
            map.Traffic = false;
            map.Satellite = false;
            // Default zoom, which ZoomToSpan below overrides when a driver is known.
            map.Controller.SetZoom(15);

            GeoPoint point1 = new GeoPoint((int)(Application.CurrentReservation.PickUpAddress.Latitude * 1000000),
                                   (int)(Application.CurrentReservation.PickUpAddress.Longitude * 1000000));
            // The pick-up point is built first. Without a driver, the map stays at zoom 15 around
            // its current centre.
            if (m_RideDriver == null)
            {
                return;
            }

            if (m_RideDriver.GPS == null)
            {
                // With no driver position, the pick-up position stands in for it, so the span
                // below is zero.
                m_RideDriver.GPS = Application.CurrentReservation.PickUpAddress.GPS;
            }

            GeoPoint point2 = new GeoPoint((int)(m_RideDriver.GPS.Latitude * 1000000),
                               (int)(m_RideDriver.GPS.Longitude * 1000000));

            // Works in microdegrees. For example, pick-up 40.700000 and driver 40.710000 give a
            // latitude span of 10000 and a centre of 40705000.
            double latSpanE6 = System.Math.Abs(point1.LatitudeE6 - point2.LatitudeE6);
            double lonSpanE6 = System.Math.Abs(point1.LongitudeE6 - point2.LongitudeE6);

            latSpanE6 = System.Math.Round(latSpanE6);
            lonSpanE6 = System.Math.Round(lonSpanE6);

            GeoPoint point3 = new GeoPoint((point2.LatitudeE6 + point1.LatitudeE6) / 2,
                                   (point1.LongitudeE6 + point2.LongitudeE6) / 2);

            map.Controller.AnimateTo(point3);
            // The span is widened by 1.4 so both pins sit inside the view with a margin. In the
            // example above, 10000 becomes 14000.
            map.Controller.ZoomToSpan((int)(latSpanE6 * 1.4),
                              (int)(lonSpanE6 * 1.4));

            map.Invalidate();
        }
        #endregion

        #region  MyMapView

        /// <summary>
        /// Add Passenger PickUp Location
        /// </summary>
        /// <param name="pMap"></param>
        public static void AddPassengerPickUpOverlay(MapView pMap)
        {
            if(Application.CurrentReservation != null)
            {
                // Requires the pick-up address and its GPS to be set whenever a reservation
                // exists. The overlay is kept in the static field so DismissDriverArriveAlert can
                // remove it later.
                Drawable marker = Application.MyApplication.Resources.GetDrawable(Resource.Drawable.Passenger);
                string title = Application.CurrentReservation.PickUpAddress.PlaceName;
                string content = Application.CurrentReservation.PickUpAddress.Street;
                GPSInfo Passenger = Application.CurrentReservation.PickUpAddress.GPS;

                myPickUpOverlay = new MyOverlay(marker, Passenger.Latitude, Passenger.Longitude, title, content, false);
                pMap.Overlays.Add(myPickUpOverlay);
            }
        }

        /// <summary>
        /// Add Drop Off Location
        /// </summary>
        /// <param name="pMap"></param>
        public static void AddPassengerDropOffOverlay(MapView pMap)
        {
            if (Application.CurrentReservation != null && Application.CurrentReservation.DropOffAddress != null)
            {
                if (Application.CurrentReservation.DropOffAddress.GPS != null)
                {
                    // Skipped when the latitude is 0, which is treated as no drop-off coordinate.
                    if (Application.CurrentReservation.DropOffAddress.GPS.Latitude != 0)
                    {
                        Drawable marker = Application.MyApplication.Resources.GetDrawable(Resource.Drawable.Passenger_Destination);
                        string title = Application.CurrentReservation.DropOffAddress.PlaceName;
                        string content = Application.CurrentReservation.DropOffAddress.Street;
                        GPSInfo DropOff = Application.CurrentReservation.DropOffAddress.GPS;

                        myDropOffOverlay = new MyOverlay(marker, DropOff.Latitude, DropOff.Longitude, title, content, false);
                        pMap.Overlays.Add(myDropOffOverlay);
                    }
                }
            }
        }
        #endregion

        #region METHOD: DisplayMapItems
        /// <summary>
        /// Display Driver's location and Miles to Passenger
        /// </summary>
        private void DisplayMapItems()
        {
            // Leaves the page for the splash step when there is no reservation or driver to show.
            if (Application.CurrentReservation == null || Application.CurrentReservation.Driver == null)
            {
                // If Driver is NULL, guard out of application
                AppInfo.CurrentStep = PassengerStep.Splash;
                Application.DisplayStep();
                return;
            }

            #region UPDATE LAST GPS FROM DRIVER
            MapDriverPin driverPin = new MapDriverPin(Application.CurrentReservation.Driver);
            Drawable imgDriver = driverPin.GetAsDrawable();
            GPSInfo LastGPS = Application.CurrentReservation.Driver.GPS;

            // No driver position yet: the old pins and distance stay as they are.
            if (LastGPS == null)
            {
                return;
            }

            try
            {
                // Remove the previous driver location and other overlays, keep the address pins
                int index = 0;
                // Index advances only when an overlay is kept, because Remove shifts later items
                // down. Address pins stay; the previous driver pin and every overlay of another
                // type are removed. Any exception ends the pass silently.
                while (index < map.Overlays.Count)
                {
                    Overlay overlay = map.Overlays[index];
                    if (overlay.GetType() != typeof(MyOverlay))
                    {
                        map.Overlays.Remove(overlay);
                    }
                    else
                    {
                        MyOverlay myOverlayDriver = overlay as MyOverlay;
                        if (myOverlayDriver.IsDriver)
                        {
                            map.Overlays.Remove(overlay);
                        }
                        else
                        {
                            index++;
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }

            // Add latest GPS location
            myDriverOverlay = new MyOverlay(imgDriver, LastGPS.Latitude, LastGPS.Longitude, "Current Location", LastGPS.Address, true);
            map.Overlays.Add(myDriverOverlay);
            #endregion

            #region DISTANCE
            // Initialize start & end location
            LanvoDex.GPS.Coordinate sLocation = null;
            LanvoDex.GPS.Coordinate eLocation = null;

            // After the ride starts with a drop-off pin, the distance measured is driver to
            // drop-off. Otherwise it is pick-up to driver.
            if (centerDriverMap && centerToPinUp)
            {
                // Driver's Location to Drop Off
                sLocation = new LanvoDex.GPS.Coordinate(
                    Application.CurrentReservation.Driver.GPS.Latitude,
                    Application.CurrentReservation.Driver.GPS.Longitude);
                eLocation = new LanvoDex.GPS.Coordinate(
                    Application.CurrentReservation.DropOffAddress.Latitude,
                    Application.CurrentReservation.DropOffAddress.Longitude);
            }
            else
            {
                // Passenger Location to Driver's Location
                sLocation = new LanvoDex.GPS.Coordinate(
                    Application.CurrentReservation.PickUpAddress.Latitude,
                    Application.CurrentReservation.PickUpAddress.Longitude);
                eLocation = new LanvoDex.GPS.Coordinate(
                    Application.CurrentReservation.Driver.GPS.Latitude,
                    Application.CurrentReservation.Driver.GPS.Longitude);
            }

            // If either end sums to zero, it is treated as missing, and the readout and timer are
            // left as they are.
            if (sLocation.Latitude + sLocation.Longitude == 0 || eLocation.Latitude + eLocation.Longitude == 0)
            {
                return;
            }

            // Paused around the driving-distance lookup and restarted afterwards whenever a timer
            // exists, whatever its state on entry.
            if (timer != null)
            {
                timer.Stop();
            }

            LanvoDex.GPS.DrivingDistance distance = LanvoDex.GPS.MapHelper.DrivingDistance(sLocation, eLocation);
            #endregion

            #region DISPLAY DISTANCE
            if (distance != null)
            {
                // Both travel time and distance are capped at 99 so they fit two digits.
                if (Convert.ToInt32(distance.TravelTime) > 99)
                {
                    distance.TravelTime = 99;
                }

                // The time of the driver's fix is shown in local time in 12-hour form. For
                // example, 14:05 local shows as "As of 02:05 PM".
                lblAsOf.Text = string.Format("As of {0}",
                    Convert.ToDateTime(LastGPS.GpsTime).ToLocalTime().ToString("hh:mm tt"));

                if (distance.Distance > 99)
                {
                    distance.Distance = 99;
                }

                int distanceImageResourceIDOne;
                int distanceImageResourceIDTwo;
                // One mile or more: each digit d of the rounded two-digit value picks image d + 1.
                // For example, 7.6 formats as "08", giving images 1 and 9.
                if (distance.Distance >= 1)
                {
                    string sDistanceTwoDigitMiles = distance.Distance.ToString("00").PadLeft(2, '0');
                    distanceImageResourceIDOne = Passenger.Utils.MyImageResourceIDs.LargeNumbersImageResourceID[Convert.ToInt32(StringUtils.Left(sDistanceTwoDigitMiles, 1)) + 1];
                    distanceImageResourceIDTwo = Passenger.Utils.MyImageResourceIDs.LargeNumbersImageResourceID[Convert.ToInt32(StringUtils.Right(sDistanceTwoDigitMiles, 1)) + 1];
                }
                else
                {
                    // Under one mile: the first image is entry 0, and the second is the tenths
                    // digit plus one. For example, 0.4 formats as "00.4", giving entry 5.
                    string distanceText = distance.Distance.ToString("00.0");
                    distanceImageResourceIDOne = Passenger.Utils.MyImageResourceIDs.LargeNumbersImageResourceID[0];
                    distanceImageResourceIDTwo = Passenger.Utils.MyImageResourceIDs.LargeNumbersImageResourceID[Convert.ToInt32(StringUtils.Right(distanceText, 1)) + 1];
                }

                this.imgMilesNum1.SetImageResource(distanceImageResourceIDOne);
                this.imgMilesNum2.SetImageResource(distanceImageResourceIDTwo);
            }

            if (timer != null)
            {
                timer.Start();
            }
            #endregion
        }
        #endregion

        #region METHOD: PageInit
        /// <summary>
        /// PageInit
        /// </summary>
        private void PageInit()
        {
            // Replaces the activity's content, so every view below is looked up fresh and click
            // handlers attach to the new buttons.
            activity.SetContentView(Resource.Layout.Map);

            #region INITIALIZE FORMS VIEWS
            imgHeaderBar = activity.FindViewById<ImageView>(Resource.Id.widgetViewtopnav);
            imgLogo = activity.FindViewById<ImageView>(Resource.Id.imgTaxiPassengerLogo);
            lblTitle = activity.FindViewById<TextView>(Resource.Id.lblTitle);
            btnCallDriver = activity.FindViewById<ImageButton>(Resource.Id.btnCallDriver);
            llBack = activity.FindViewById<LinearLayout>(Resource.Id.llBack);
            btnCancel = activity.FindViewById<Button>(Resource.Id.btnCancel);
            llDriverInfo = activity.FindViewById<LinearLayout>(Resource.Id.llVehicleInfo);
            tableLayout1 = activity.FindViewById<TableLayout>(Resource.Id.tableLayout1);
            tableRow1 = activity.FindViewById<TableRow>(Resource.Id.tableRow1);
            lblDriverName = activity.FindViewById<TextView>(Resource.Id.lblDriverName);
            lblVehicleColorAndType = activity.FindViewById<TextView>(Resource.Id.lblVehicleColorAndType);
            tableRow2 = activity.FindViewById<TableRow>(Resource.Id.tableRow2);
            lblFleetName = activity.FindViewById<TextView>(Resource.Id.lblFleetName);
            lblVehicleNo = activity.FindViewById<TextView>(Resource.Id.lblVehicleNo);
            lblDriverStatus = activity.FindViewById<TextView>(Resource.Id.lblDriverStatus);

            frmMap = activity.FindViewById<FrameLayout>(Resource.Id.frmMap);
            rlDistanceInfo = activity.FindViewById<RelativeLayout>(Resource.Id.rlDistanceInfo);
            imgFooterBar = activity.FindViewById<ImageView>(Resource.Id.imgFooterBar);
            lblAsOf = activity.FindViewById<TextView>(Resource.Id.lblAsOf);
            llMiles = activity.FindViewById<LinearLayout>(Resource.Id.llMiles);
            imgMilesNum1 = activity.FindViewById<ImageView>(Resource.Id.imgMilesNum1);
            imgMilesNum2 = activity.FindViewById<ImageView>(Resource.Id.imgMilesNum2);
            lblMiles = activity.FindViewById<TextView>(Resource.Id.lblMiles);
            lblVersion = activity.FindViewById<TextView>(Resource.Id.lblVersion);
            btnCancel.Click += btnCancel_Click;
            btnCallDriver.Click += btnCallDriver_Click;
            #endregion END OF INITIALIZE FORMS VIEWS

            #region MAP VIEW
            // The map is shared, so a later Show reuses the same MapView instead of taking a new
            // one from Application.
            if (map == null)
            {   // one time read in at start of main - application
                map = Application.Map;
            }
            try
            {
                // A view can have only one parent, so the map is detached from its previous frame
                // before being added to this layout's frame. Any failure is only logged.
                if (map.Parent != null)
                {
                    Application.LogIt(map.Parent.ToString());
                    FrameLayout parentViewGroup = map.Parent as FrameLayout;
                    parentViewGroup.RemoveView(map);
                }

                // Also removes any balloon view from the earlier page.
                map.RemoveAllViews();
                frmMap.AddView(map);
            }
            catch (System.Exception e)
            {
                Application.LogIt(e.Message);
            }
            #endregion

            Application.SetAppTitle(imgLogo, lblTitle);
        }
        #endregion

        #region METHOD: DismissDriverArriveAlert
        /// <summary>
        /// Ride started: remove the pick up pin and show the drop off location.
        /// </summary>
        private void DismissDriverArriveAlert()
        {
            // Removes the pick-up pin and clears the static field, so the next DisplayMapItems
            // does not keep it and later calls skip this block.
            if (myPickUpOverlay != null)
            {
                try
                {
                    map.Overlays.Remove(myPickUpOverlay);
                }
                catch (System.Exception) { }

                myPickUpOverlay = null;
            }

            if (Application.MyApplication.DriverArrivedView != null)
            {
                Application.MyApplication.DriverArrivedView.Dismiss();
                Application.MyApplication.DriverArrivedView = null;
            }

            // From now on each timer tick recentres the map on the driver.
            centerDriverMap = true;

            if (Application.CurrentReservation.DropOffAddress != null)
            {
                // A drop-off pin is added only when both coordinates are non-zero. It also
                // switches the distance readout to driver to drop-off.
                if (Application.CurrentReservation.DropOffAddress.Latitude != 0)
                {
                    if (Application.CurrentReservation.DropOffAddress.Longitude != 0)
                    {
                        AddPassengerDropOffOverlay(map);
                        centerToPinUp = true;

                        return;
                    }
                }
            }

            // With no usable drop-off, the distance panel is hidden, and distance falls back to
            // pick-up to driver.
            rlDistanceInfo.Visibility = ViewStates.Gone;
            centerToPinUp = false;
        }
        #endregion
    }
}
