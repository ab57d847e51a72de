/*
 * Runs the map screen where a passenger sees nearby drivers and sets a pick-up point before going
 * on to confirm it or to choose from a driver list. The constructor loads the layout, moves the
 * one shared map view into this screen's frame and wires the button handlers. Show resets the map
 * overlays and then centres the map. The first time it asks for the device location; after that it
 * draws the stored drivers. When the map stops moving, its centre is compared with the current
 * address, and a changed centre goes to Application.MyApplication.UpdateGpsInfo on a background
 * thread. The driver list, map, location overlay, address button and last VIP driver are static
 * and shared by every instance, and screens change by setting step values in Utils.AppInfo and
 * calling Application.DisplayStep.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.App;
using Android.GoogleMaps;
using LanvoDex;

namespace Passenger.Forms
{
    public partial class SelectDriverMap
    {
		public bool ShouldZoomIn = false;
		
		/// <summary>
		/// Read from the "showalertvip" key in Show. While it is true, DisplayVIPDriver returns at
		/// once, so the feedback alert and the VIP driver form are not both raised by the same
		/// Show.
		/// </summary>
		private bool ShowHelp = false;
        /// <summary>
        /// Static, so every instance and the nested DriverOverlay read whichever list was last
        /// stored by the constructor, SetDriversList or DisplayDrivers. It is null until one of
        /// them runs.
        /// </summary>
        private static List<TalraTix.RideDriver> pDriverList;
        /// <summary>
        /// Pins this screen put on the map. RemoveOverlays uses this list to take off exactly these
        /// and leave the move overlay and the location overlay in place.
        /// </summary>
        private List<DriverOverlay> OverlaysList = new List<DriverOverlay> ();
		/// <summary>
		/// Static, so only the first Show in the process centres on the device location and looks
		/// for a VIP driver. Later Shows re-centre on the stored pick-up point and redraw the
		/// drivers.
		/// </summary>
		private static bool IsFirstTime = true;
		
        /// <summary>
        /// Created once by AddOverlays and then reused. When it has a fix, its position comes
        /// before stored addresses in GetMyLocation, GetPickUpCoordinate and
        /// SetCurrentReservationPickUpAddress.
        /// </summary>
        public static Android.GoogleMaps.MyLocationOverlay myLocationOverlay;
		/// <summary>
		/// A single map view shared by all instances. It is taken from Application.Map the first
		/// time and moved into each new screen's frame.
		/// </summary>
		protected static Passenger.Controls.MyMapView map;		
		/// <summary>
		/// Built fresh in each InitMap. Its stopped-moving event starts the centre check after the
		/// map moves.
		/// </summary>
		Passenger.Controls.OnMoveOverlay pOverlay;
		/// <summary>
		/// Last map centre handled by CheckMapMoved, in microdegrees (degrees times 1,000,000), so
		/// the same centre is not checked twice in a row. Both start at 0.
		/// </summary>
		private int prevLat = 0;
		private int prevLon = 0;

        /// <summary>
        /// The activity whose content view this screen replaces, captured when the object is built.
        /// </summary>
        private Activity mContext = Application.MyApplication;
        protected RelativeLayout rlHeaderBar = null;
        protected ImageView imgHeaderBar = null;
        protected ImageView imgLogo = null;
        protected TextView lblTitle = null;
        protected ImageButton btnLogin = null;
		protected LinearLayout llDriverList = null;
        protected Button btnDriverList = null;
        protected TextView lblNoDrivers = null;
        protected TextView lblClosestDriver = null;
		protected LinearLayout llDriverCount = null;
        protected ImageView imgClosestMinsNum1 = null;
        protected ImageView imgClosestMinsNum2 = null;
        protected TextView lblMinutes = null;
        protected FrameLayout frmMap = null;
        protected ImageView imgMapPin = null;
        protected ImageButton btnSearch = null;
        protected ImageButton btnCurrentLoc = null;
		protected Button btnPickUp = null;
		protected TextView lblVersion = null;
        /// <summary>
        /// Static so the nested DriverOverlay can read it. Its text is the pick-up address that
        /// btnPickUp_Click parses and that is written into the reservation.
        /// </summary>
        protected static Button btnAddress = null;

        /// <summary>
        /// Bounding box of the pick-up point and all drivers, held in static fields. The values are
        /// shared by all callers and are only meaningful after CalcMinMax has run.
        /// </summary>
        public static class MinMaxGPS
        {
            public static LanvoDex.GPS.Coordinate Min = new LanvoDex.GPS.Coordinate();
            public static LanvoDex.GPS.Coordinate Max = new LanvoDex.GPS.Coordinate();

            /// <summary>
            /// Centre of the box as the plain average of its corners; for example, latitudes 40 and
            /// 42 give 41.
            /// </summary>
            public static LanvoDex.GPS.Coordinate MidPoint
            {
                get
                {
                    LanvoDex.GPS.Coordinate pPos = new LanvoDex.GPS.Coordinate();
                    pPos.Latitude = (MinMaxGPS.Min.Latitude + MinMaxGPS.Max.Latitude) / 2;
                    pPos.Longitude = (MinMaxGPS.Min.Longitude + MinMaxGPS.Max.Longitude) / 2;
                    return pPos;
                }
            }

            /// <summary>
            /// Seeds both corners with the pick-up point, then widens them with each driver's GPS
            /// position. An empty list leaves the box as that single point, and a null list throws.
            /// Application.CurrentReservation and its PickUpAddress must already exist.
            /// </summary>
            public static void CalcMinMax(List<TalraTix.RideDriver> pDriverList)
            {
                decimal Lat = Application.CurrentReservation.PickUpAddress.Latitude;
                decimal Lon = Application.CurrentReservation.PickUpAddress.Longitude;
                // A pick-up latitude of 0 counts as unset. The current address is used instead and
                // is also written back into the reservation, so later reads see it.
                if (Lat == 0)
                {
                    Lat = Application.CurrentAddress.Latitude;
                    Lon = Application.CurrentAddress.Longitude;
                    Application.CurrentReservation.PickUpAddress.Latitude = Lat;
                    Application.CurrentReservation.PickUpAddress.Longitude = Lon;
                }
                SelectDriverMap.MinMaxGPS.Min.Latitude = Lat;
                SelectDriverMap.MinMaxGPS.Max.Latitude = Lat;
                SelectDriverMap.MinMaxGPS.Min.Longitude = Lon;
                SelectDriverMap.MinMaxGPS.Max.Longitude = Lon;

                foreach (TalraTix.RideDriver Driver in pDriverList)
                {
                    SelectDriverMap.MinMaxGPS.Max.Latitude = Math.Max(Driver.GPS.Latitude, SelectDriverMap.MinMaxGPS.Max.Latitude);
                    SelectDriverMap.MinMaxGPS.Min.Latitude = Math.Min(Driver.GPS.Latitude, SelectDriverMap.MinMaxGPS.Min.Latitude);

                    SelectDriverMap.MinMaxGPS.Max.Longitude = Math.Max(Driver.GPS.Longitude, SelectDriverMap.MinMaxGPS.Max.Longitude);
                    SelectDriverMap.MinMaxGPS.Min.Longitude = Math.Min(Driver.GPS.Longitude, SelectDriverMap.MinMaxGPS.Min.Longitude);
                }
            }
        }

		/// <summary>
		/// Remembers which driver the VIP form was last raised for. Setting DriverID also stamps
		/// Updated with local time, and DisplayVIPDriver measures its five-minute hold from that
		/// stamp.
		/// </summary>
		public class LastDriverVIP
		{
			long driverID = 0;
			public long DriverID 
			{
				get {
					return this.driverID;
				}
				set {
					this.driverID = value;
					this.Updated = DateTime.Now;
				}
			}
			public DateTime Updated { get; set; }
		}

        /// <summary>
        /// Lets UpdateMapCenterLocation read a 0,0 centre as "no position yet" and press the
        /// current-location button instead, but only once per instance.
        /// </summary>
        private bool drawMapOverlayNotCalled = true;
        
        public static LastDriverVIP MyLastDriverVIP = new LastDriverVIP();

        /// <summary>
        /// Registers itself as the application's current map screen and stores the list in the
        /// static field. Views are loaded before HookupEvents because the handlers attach to the
        /// buttons that SelectDriverLoadViews finds. Nothing is drawn on the map until Show runs.
        /// </summary>
        public SelectDriverMap(List<TalraTix.RideDriver> pDriverList)
        {
            Application.MyApplication.MySelectDriverMap = this;
            Application.LogIt(string.Format("Select Driver Display For: {0}, {1} Seconds", DateTime.Now, DateTime.Now.Subtract(Application.MyApplication.AppStartTime).TotalSeconds));

            SelectDriverMap.pDriverList = pDriverList;

            SelectDriverLoadViews();
            btnPickUp.SetBackgroundResource(Resource.Drawable.button_bg_green);
            HookupEvents();
            // On small screens the header image is set to a height of 55 pixels; Show sets it
            // again.
            if (Utils.AppInfo.IsSmallScreen())
            {
                imgHeaderBar.LayoutParameters.Height = 55;
            }
            lblMinutes.SetMaxLines(2);
            
            Application.LogIt(string.Format("Select Driver Display End: {0}, {1} Seconds", DateTime.Now, DateTime.Now.Subtract(Application.MyApplication.AppStartTime).TotalSeconds));
		}

        /// <summary>
        /// When the object is finalized, detaches its touch handler from the shared static map.
        /// </summary>
        ~SelectDriverMap()
        {
            ClearMapOnTouchEvent();
        }

        /// <summary>
        /// A new delegate for the same method and target compares equal to the one attached, so -=
        /// removes it. If none is attached, nothing changes.
        /// </summary>
        public void ClearMapOnTouchEvent()
        {
            map.OnTouchEnded -= new Passenger.Controls.MyMapView.ProcessOnTouchEventDelegate(map_OnTouchEnded);
        }

        /// <summary>
        /// Clears first, so calling this twice does not attach each handler twice. The search
        /// button and the address button share one handler, and the version label is filled in here
        /// too.
        /// </summary>
        private void HookupEvents()
        {
            ClearButtonEvents();            
            
            btnSearch.Click += new EventHandler(btnPickUpLocation_Click);
            
            btnAddress.Click += new EventHandler(btnPickUpLocation_Click);

            btnPickUp.Click += new EventHandler(btnPickUp_Click);

			btnCurrentLoc.Click += new EventHandler(btnCurrentLoc_Click);

			btnDriverList.Click += new EventHandler(DriverList_ClickEvent);
			
			btnLogin.Click += new EventHandler(btnLogin_Click);
			
			lblVersion.Text = Application.VersionLabel;
        }

        /// <summary>
        /// Each -= matches by method and target, so only this instance's handlers are removed.
        /// </summary>
        public void ClearButtonEvents()
        {
            btnSearch.Click -= new EventHandler(btnPickUpLocation_Click);
            
            btnPickUp.Click -= new EventHandler(btnPickUp_Click);
            
            btnAddress.Click -= new EventHandler(btnPickUpLocation_Click);
			
			btnCurrentLoc.Click -= new EventHandler(btnCurrentLoc_Click);
			
			btnLogin.Click -= new EventHandler(btnLogin_Click);
			
			btnDriverList.Click -= new EventHandler(DriverList_ClickEvent);
        }

		/// <summary>
		/// Order matters here. InitMap removes every overlay, so AddOverlays must come after it to
		/// put the location overlay back. The driver count is shown before the map is reset. Show
		/// ends either with the app rater, which returns early and skips the help alert, or with
		/// the one-time feedback alert.
		/// </summary>
		public void Show()
		{		        
			Application.LogIt(string.Format("Select Driver Map Start: {0}, {1} Seconds", DateTime.Now, DateTime.Now.Subtract(Application.MyApplication.AppStartTime).TotalSeconds));

			DisplayDriverCount(pDriverList);
			InitMap();
			Application.LogEvent("Choose Driver Page");
			DisplayAddress(Application.CurrentAddress.Address);
			AddOverlays();

			// Must exist before the else branch below reads its pick-up address.
			if ((Application.CurrentReservation == null))
			{
				Application.CurrentReservation = new TalraTix.RideReservation();
			}
			Application.HidePleaseWait();

			if (Utils.AppInfo.IsSmallScreen())
			{
				imgHeaderBar.LayoutParameters.Height = 55;
			}
			Application.LogIt(string.Format("Select Driver Map End: {0}, {1} Seconds", DateTime.Now, DateTime.Now.Subtract(Application.MyApplication.AppStartTime).TotalSeconds));

			// Private preferences file named "VIP". Both flags read here default to false when
			// missing.
			var pref = mContext.GetSharedPreferences ("VIP", FileCreationMode.Private);	
			this.ShowHelp = pref.GetBoolean ("showalertvip", false);

			// The thread only posts work to the UI thread, so the location steps run later there.
			// When Show itself runs on the UI thread, DisplayVIPDriver, called straight after,
			// runs first.
			if (SelectDriverMap.IsFirstTime)
			{
				new System.Threading.Thread(new System.Threading.ThreadStart(() =>
				{
					Application.MyApplication.RunOnUiThread(() =>
					{
						ShowMapOfUSAIfNoLocation();
						btnCurrentLoc_Click(null, null);
					});
				})).Start();
				DisplayVIPDriver();
			}
			else
			{
				// A pick-up latitude of 0 counts as unset, so the map falls back to the current
				// address.
				if ((Application.CurrentReservation.PickUpAddress != null) && (Application.CurrentReservation.PickUpAddress.Latitude != 0))
				{
					map.Controller.AnimateTo(new Android.GoogleMaps.GeoPoint(Application.CurrentReservation.PickUpAddress.LatitudeE6, Application.CurrentReservation.PickUpAddress.LongitudeE6));
				}
				else
				{
					map.Controller.AnimateTo(new Android.GoogleMaps.GeoPoint(Application.CurrentAddress.LatitudeE6, Application.CurrentAddress.LongitudeE6));
				}
				DisplayDrivers (pDriverList);
			}
			SelectDriverMap.IsFirstTime = false;

			// When the rater runs, Show returns here and the feedback alert waits for a later
			// Show. In the fleet app the rating message swaps a fixed phrase for the account name,
			// and the share text names the account number.
			if (pref.GetBoolean ("showrater", false))
			{
				new LanvoDex.Controls.AppRater().AppLaunched(Application.MyApplication, Application.MyAccount.Name, Application.IsFleetApp ? Utils.AppInfo.MyDevice.RateAppMsg.Replace("Share With Anyone !", Application.MyAccount.Name) : Utils.AppInfo.MyDevice.RateAppMsg, Application.IsFleetApp ? string.Format("Share With Employees of {0} !", Application.MyAccount.AccountNo) : "Share With Everyone !");
				return;
			}

			// The flag is cleared and committed before the alert opens, so the alert shows once.
			// Confirming moves to the Feedback step; the second callback does nothing.
			if (this.ShowHelp == true)
			{
				var c = pref.Edit();
				c.PutBoolean ("showalertvip", false);
				c.Commit ();
				Application.MyApplication.ShowAlert("", Utils.AppInfo.MyDevice.PassDislikeFeedbackMessage, () =>
				{
					Utils.AppInfo.CurrentStep = Enums.PassengerStep.Feedback;
					Application.DisplayStep();
				}, () =>
				{
				});
			}
		}

		/// <summary>
		/// Handler for a System.Timers timer, which fires on a pool thread. CheckMapCenterAddress
		/// posts its map reads to the UI thread, so the map is still read there.
		/// </summary>
		void OnTimerEvent (object c, System.Timers.ElapsedEventArgs e)
		{
			this.CheckMapCenterAddress();
		}

        /// <summary>
        /// Only a current address of exactly 0,0 counts as no location.
        /// </summary>
        private void ShowMapOfUSAIfNoLocation()
        {
            if (Application.CurrentAddress.Latitude == 0 && Application.CurrentAddress.Longitude == 0)
            {
                MapOfUSA();
            }
        }

        /// <summary>
        /// Stores the address button text as the pick-up address, with false for the map-geocoder
        /// flag. It then removes the pins and switches to the driver-list step.
        /// </summary>
        private void DriverList_ClickEvent(object sender, System.EventArgs e)
        {
            btnDriverList.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);

            if ((Application.CurrentReservation == null))
            {
                Application.CurrentReservation = new TalraTix.RideReservation();
            }
            UpdatePickUpAddress(false);
            RemoveOverlays();
            Utils.AppInfo.CurrentStep = Enums.PassengerStep.SelectDriver;
            Application.DisplayStep();
        }

        /// <summary>
        /// A DriverID of -1 marks that no driver has been chosen; btnPickUp_Click later turns any
        /// negative id into 0 named "Closest Driver". The steps are set so the address screen goes
        /// on to confirm, with this map as the step to return to.
        /// </summary>
        void btnPickUpLocation_Click(object sender, System.EventArgs e)		
		{
			this.RemoveOverlays();

			if((Application.CurrentReservation == null))
			{
				Application.CurrentReservation = new TalraTix.RideReservation();
			}
			Application.CurrentReservation.DriverID = -1;
            
			Utils.AppInfo.NextStep = Enums.PassengerStep.ConfirmPickUp;
            Utils.AppInfo.CurrentStep = Enums.PassengerStep.PickUpAddress;
			Utils.AppInfo.PreviousStep = Enums.PassengerStep.SelectDriverMap;
            Application.DisplayStep();
		}

		/// <summary>
		/// Only stores the list. Nothing is redrawn until DisplayDrivers or Show runs.
		/// </summary>
		public void SetDriversList (List<TalraTix.RideDriver> pDriverList)
		{
			SelectDriverMap.pDriverList = pDriverList;
		}

        /// <summary>
        /// Checks run in this order: drivers exist, then an address is set, then the street number
        /// is whole. Only after all three pass does the screen go on to confirm. Any exception is
        /// shown in an alert, and the screen stays as it is.
        /// </summary>
        public void btnPickUp_Click(object sender, System.EventArgs e)
        {           
			btnPickUp.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);

            try
            {
                // Writes the device fix, or else the current address, into the reservation's
                // pick-up coordinates before any check runs.
                SetCurrentReservationPickUpAddress();

                // The text shown on the address button is the address that gets checked.
                string Address = GetPickUpAddress();

                if ((pDriverList == null) || (pDriverList.Count == 0))
                {
                    Application.DisplayAlertMessage("Error", @"Select A Driver");
                    return;
                }

                // Placeholder texts starting "Enter Address" (in any case) or "Current Location ("
                // count as no address.
                if (StringUtils.IsNullOrEmpty(Address) || Address.StartsWith("Enter Address", StringComparison.CurrentCultureIgnoreCase) || Address.StartsWith("Current Location ("))
                {
                    Application.DisplayAlertMessage("Pick Up Location", "Current Location GPS (Most Accurate) Or Type A New Address");
                    return;
                }

                // The first word is taken as the street number. A range such as "100-120" means
                // the geocoder gave a span, so the rider must pick one number in it.
                // Convert.ToInt32 throws on parts that are not numbers, and the catch below
                // shows that error.
                List<string> AddressList = Address.Split(' ').ToList();
                string pStreetNo = AddressList[0];
                if (pStreetNo.Contains("-"))
                {
                    string[] StreetNo = pStreetNo.Split('-');
                    int MinNo = Convert.ToInt32(StreetNo[0]);
                    int MaxNo = Convert.ToInt32(StreetNo[1]);
                    // Worked cases: "100-120" gives 100 < 120, so the rider is prompted. "120-120"
                    // or "120-100" passes unchanged. "12-" splits into "12" and "", and
                    // Convert.ToInt32("") throws FormatException.
                    if (MinNo < MaxNo)
                    {
                        PromptStreetNumber(AddressList, pStreetNo);
                        return;
                    }
                }
                else if (StringUtils.IsNumeric(pStreetNo) == false)
                {
                    PromptStreetNumber(AddressList, pStreetNo);
                    return;
                }

                // The wait indicator is shown before the reservation is updated. Within this
                // method only the catch below hides it.
                Application.ShowPleaseWait();
                if ((Application.CurrentReservation == null))
                {
                    Application.CurrentReservation = new TalraTix.RideReservation();
                }
                // A negative id, such as the -1 set by the search path, becomes 0 with a
                // placeholder driver named "Closest Driver".
                if (Application.CurrentReservation.DriverID < 0)
                {
                    Application.CurrentReservation.DriverID = 0;
                    if (Application.CurrentReservation.Driver == null)
                    {
                        Application.CurrentReservation.Driver = new TalraTix.RideDriver();
                    }
                    Application.CurrentReservation.Driver.DriverID = Application.CurrentReservation.DriverID;
                    Application.CurrentReservation.Driver.DriverName = "Closest Driver";
                }
                Application.CurrentReservation.FleetName = "";
                Utils.AppInfo.NextStep = Enums.PassengerStep.ConfirmPickUp;

                // true marks the address as coming from the geocoder map. NextStep is set to
                // ConfirmPickUp above, but this method does not itself call DisplayStep.
                UpdatePickUpAddress(true);
            }
            catch (Exception ex)
            {
                Application.HidePleaseWait();
                Application.DisplayAlertMessage("Pick Up Location", ex.Message);
            }   
        }

        private string GetPickUpAddress()
        {
            return btnAddress.Text;
        }

        /// <summary>
        /// Asks for a street number and rebuilds the address from the answer plus every word after
        /// the first. With a range, the answer must be numeric and lie within the bounds,
        /// inclusive; a bad answer raises an alert whose callback reopens the prompt. A good answer
        /// is written to btnAddress, and btnPickUp_Click runs again and re-parses it. The loop ends
        /// only once the first word passes the checks there.
        /// </summary>
        private void PromptStreetNumber(List<string> addressList, string streetNo)
        {
            string[] @as;
            int MinNo = -1;
            int MaxNo = -1;
            if (streetNo.Contains("-"))
            {
                @as = streetNo.Split('-');
                MinNo = Convert.ToInt32(@as[0]);
                MaxNo = Convert.ToInt32(@as[1]);
            }
            // Only the first word, the street number, is dropped; the same text later in the
            // address stays.
            string address = string.Join(" ", addressList.Skip(1).ToArray()).Trim();
            string pMsg = "Provide A Street Number.";
            // MinNo stays -1 without a range, so a plain non-numeric word gets no bounds and any
            // answer is accepted. A range starting at 0 also skips the bounds check.
            if ((MinNo > 0))
            {
                pMsg = string.Format("{0} Provide A Number Between {1} & {2}.", pMsg, MinNo, MaxNo);
            }
            string title = "Current Location";
            Application.MyApplication.AlertPrompt(title, pMsg, true, ((pSender, pClickArgs) =>
            {
                if ((MinNo > 0))
                {
                    bool IsNumeric = StringUtils.IsNumeric(Application.MyApplication.AlertPromptResult);
                    if ((IsNumeric == false))
                    {
                        Application.MyApplication.ShowAlert(title, "The First Value Should Be A Number, Please View And Try Again.", () =>
                        {
                            PromptStreetNumber(addressList, streetNo);
                        });
                        return;
                    }
                    // Worked: with range 100-120, an answer of 130 is greater than 120, so the
                    // alert shows and the prompt reopens. An answer of 110 passes.
                    int StreetNoAsInt = Convert.ToInt32(Application.MyApplication.AlertPromptResult);
                    if ((StreetNoAsInt < MinNo) || (StreetNoAsInt > MaxNo))
                    {
                        Application.MyApplication.ShowAlert(title, string.Format("The Number {0} You Have Given Is Not Between {1} & {2}.  Please View Your Number And Try Again", StreetNoAsInt, MinNo, MaxNo), () =>
                        {
                            PromptStreetNumber(addressList, streetNo);
                        });
                        return;
                    }
                }
                // For example, "110" and "Main St" become "110 Main St".
                btnAddress.Text = string.Format("{0} {1}", Application.MyApplication.AlertPromptResult, address);
                btnPickUp_Click(null, null);
            }));
        }

        /// <summary>
        /// ForceReturnToStep remembers this screen. A missing profile, a non-positive id or an
        /// empty password leads to Login, with NextStep pointing back here; otherwise the Profile
        /// step opens.
        /// </summary>
        void btnLogin_Click(object sender, System.EventArgs e)
        {            
            btnLogin.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
            
            Utils.AppInfo.ForceReturnToStep = Utils.AppInfo.CurrentStep;
            if ((Application.MyProfile == null) || (Application.MyProfile.PassengerID <= 0) || (StringUtils.IsNullOrEmpty(Application.MyProfile.Password)))
            {
                Utils.AppInfo.NextStep = Utils.AppInfo.CurrentStep;
                Utils.AppInfo.CurrentStep = Enums.PassengerStep.Login;
            }
            else
            {
                Utils.AppInfo.CurrentStep = Enums.PassengerStep.Profile;
            }
            Application.DisplayStep();
        }

        /// <summary>
        /// With no geolocator, or with location turned off, it shows an alert and the whole-country
        /// view. Otherwise it takes the best known fix and reports it to OnLocationChanged on a new
        /// thread. It then animates the map there and runs the centre check at once.
        /// </summary>
        private void btnCurrentLoc_Click(object sender, System.EventArgs e)
        {
            btnCurrentLoc.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);

            TalraTix.GPSInfo loc = new TalraTix.GPSInfo();

            if ((Application.MyApplication.MyGeoLocator == null) || (Application.MyApplication.MyGeoLocator.IsGeolocationEnabled == false))
            {
                Application.DisplayAlertMessage("GPS Location Current Location", "GPS Location Unavailable, this app requires GPS Location in order to quickly locate your current pick up point.  Please turn GPS Location on within the phone dialog box or Phone settings, thank you.");
                MapOfUSA();
                return;
            }

            loc = GetMyLocation();
            new System.Threading.Thread(new System.Threading.ThreadStart(() =>
            {
                Application.MyApplication.OnLocationChanged(loc);
            })).Start();

            map.Controller.AnimateTo(new Android.GoogleMaps.GeoPoint(loc.LatitudeE6, loc.LongitudeE6));
            // Sets IsMapMoving on the move overlay right after the animation starts.
            pOverlay.IsMapMoving = true;

            // A zoom below 6, such as the level 5 country view, jumps to 19. At 6 or more, the
            // user's zoom is kept.
            if (map.ZoomLevel < 6)
            {
                map.Controller.SetZoom(19);
            }

            // Runs the centre check now instead of waiting for a touch to end.
            map_OnTouchEnded();

            Application.MyApplication.RunOnUiThread(() => 
            {
                // An empty string makes DisplayAddress show "Current Location ..." while the
                // address is looked up.
                DisplayAddress("");
            });

            // Passes the same fix to UpdateGpsInfo off the UI thread, with false as the second
            // argument, as UpdateMapCenterLocation does.
            new System.Threading.Thread(new System.Threading.ThreadStart(() =>
            {
                Xamarin.Geolocation.Position position = new Xamarin.Geolocation.Position();
                position.Latitude = loc.LatitudeAsDouble;
                position.Longitude = loc.LongitudeAsDouble;
                Application.MyApplication.UpdateGpsInfo(position, false);
            })).Start();
    	}

        /// <summary>
        /// Prefers the location overlay's fix, converted from microdegrees to decimal degrees; for
        /// example, LatitudeE6 40712776 gives 40.712776. A latitude of exactly 0 counts as no fix,
        /// and the application's stored GPS location is used instead.
        /// </summary>
        private TalraTix.GPSInfo GetMyLocation()
        {
            TalraTix.GPSInfo loc;
            if ((myLocationOverlay != null && myLocationOverlay.MyLocation != null && myLocationOverlay.MyLocation.LatitudeE6 != 0))
            {
                loc = new TalraTix.GPSInfo();
                loc.Latitude = ((decimal)myLocationOverlay.MyLocation.LatitudeE6 / 1000000);
                loc.Longitude = ((decimal)myLocationOverlay.MyLocation.LongitudeE6 / 1000000);
            }
            else
            {
                loc = Application.MyApplication.GetCurrentGPSLocation();
            }
            return loc;
        }

        /// <summary>
        /// Starts from the reservation's pick-up point and replaces it with the overlay's fix when
        /// one exists. Unlike GetMyLocation, a zero latitude still counts as a fix here.
        /// </summary>
        private LanvoDex.GPS.Coordinate GetPickUpCoordinate()
        {
            LanvoDex.GPS.Coordinate coord = new LanvoDex.GPS.Coordinate(Application.CurrentReservation.PickUpAddress.Latitude, Application.CurrentReservation.PickUpAddress.Longitude);
            if ((myLocationOverlay != null) && (myLocationOverlay.MyLocation != null))
            {
                decimal lat = ((decimal)myLocationOverlay.MyLocation.LatitudeE6 / 1000000);
                decimal lon = ((decimal)myLocationOverlay.MyLocation.LongitudeE6 / 1000000);
                Application.LogIt(string.Format("My Location: {0}, {1}", lat, lon));
                coord = new LanvoDex.GPS.Coordinate(lat, lon);
            }
            return coord;
        }

		/// <summary>
		/// true marks text that came from the geocoder map; the list path and the pin tap pass
		/// false.
		/// </summary>
		private void UpdatePickUpAddress (bool pFromGeoCoderMap)
		{
            Application.CurrentReservation.SetPickUpAddress(btnAddress.Text, pFromGeoCoderMap);
		}

		/// <summary>
		/// Removes every child view and every overlay, the location overlay included, one at a time
		/// from the front. It then sets street-level zoom 19 and adds a fresh move-watching
		/// overlay.
		/// </summary>
		private void InitMap ()
		{
			Application.LogIt(string.Format("GoogleMaps: {0}, {1} Seconds", DateTime.Now, DateTime.Now.Subtract(Application.MyApplication.AppStartTime).TotalSeconds));
			map.RemoveAllViews();
			
			while (map.Overlays.Count > 0)
			{
				map.Overlays.RemoveAt(0);
			}
			map.Clickable = true;
			map.Traffic = false;
			map.Satellite = false;
			map.Controller.SetZoom (19);
			
			this.pOverlay = new Passenger.Controls.OnMoveOverlay();
			// Each call subscribes a new OnMoveOverlay. The previous one was removed from the map
			// by the loop above.
			this.pOverlay.OnMapStoppedMoving += pOverlay_OnMapStoppedMoving;
			map.Overlays.Add (this.pOverlay);
			Application.LogIt(string.Format("GoogleMaps Done: {0}, {1} Seconds", DateTime.Now, DateTime.Now.Subtract(Application.MyApplication.AppStartTime).TotalSeconds));
		}

		private void pOverlay_OnMapStoppedMoving (object sender, EventArgs e)
		{
			this.map_OnTouchEnded();
		}

		/// <summary>
		/// Acts only when there is no current address or its latitude is 0. It then centres on a
		/// fixed point given in microdegrees, zooms to 5 and redraws.
		/// </summary>
		public void MapOfUSA ()
		{
			if ((Application.CurrentAddress == null) || (Application.CurrentAddress.Latitude == 0))
			{
				map.Controller.SetCenter(new Android.GoogleMaps.GeoPoint(39584051, -97989532));
				map.Controller.SetZoom(5);
				map.Invalidate();
			}
		}

        /// <summary>
        /// Shared entry point for the overlay's stopped event, the current-location button and
        /// UpdateGPSPosition-free paths alike; it always runs the full centre check.
        /// </summary>
        void map_OnTouchEnded()
        {
            this.CheckMapMoved(true);
        }

        /// <summary>
        /// Does nothing unless the app is on this map step, so a map move while another screen is
        /// shown starts no lookup. A drag that ends on the same microdegree centre as last time
        /// also does nothing. A new centre is stored before the address check runs.
        /// </summary>
        private void CheckMapMoved(bool pForce)
        {
			Application.LogIt (string.Format("Map Moved, Current Step: {0}", Utils.AppInfo.CurrentStep));
			if (Utils.AppInfo.CurrentStep != Enums.PassengerStep.SelectDriverMap)
			{
				return;
			}
			GeoPoint pnt = map.MapCenter;
			int LatTemp = pnt.LatitudeE6;
			int LonTemp = pnt.LongitudeE6;
			if ((LatTemp == this.prevLat) && (LonTemp == this.prevLon))
			{
				return;
			}
			this.prevLat = LatTemp;
			this.prevLon = LonTemp;
			this.CheckMapCenterAddress();
		}

        /// <summary>
        /// Compares the map centre with the current address in microdegrees, and starts a reverse
        /// lookup when they differ. The check and the lookup it starts both run in the UI callback,
        /// so a call from another thread (the timer) acts once the callback runs.
        /// </summary>
        private void CheckMapCenterAddress()
        {
            bool retrieveAddr = false;
            int lat = 0;
            int lon = 0;

            Application.LogIt("Map Moved, Checking Address");
            // lat and lon are set inside this UI callback and captured by the inner thread, which
            // divides them by 1,000,000 as doubles; for example, 40712776 becomes 40.712776.
            Application.MyApplication.RunOnUiThread(() =>
            {
                GeoPoint PointAfter = map.MapCenter;
                lat = PointAfter.LatitudeE6;
                lon = PointAfter.LongitudeE6;
                if (Application.CurrentAddress.LatitudeE6 != lat || Application.CurrentAddress.LongitudeE6 != lon)
                {
                    Application.LogIt(string.Format(@"Old/New Lat: {0}/{1}; Old/New Lon: {2}/{3}", Application.CurrentAddress.LatitudeE6, lat, Application.CurrentAddress.LongitudeE6, lon));
                    retrieveAddr = true;
                }

                if ((retrieveAddr))
                {
                    Application.LogIt("Driver Moved, Display Address Here!");
                    // Called from the UI thread, Activity.RunOnUiThread runs this at once, so the
                    // placeholder text appears before the lookup thread starts.
                    Application.MyApplication.RunOnUiThread(() =>
                    {
                        DisplayAddress("Current Location ...");
                    });
                    new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                    {
                        UpdateMapCenterLocation(lat / 1000000.0, lon / 1000000.0);
                    })).Start();
                }
            });
        }

        /// <summary>
        /// A 0,0 centre means the map has no real position yet. The first such centre presses the
        /// current-location button on the UI thread instead; later ones pass through like any
        /// other. Any other point goes to UpdateGpsInfo on another thread, with false as the second
        /// argument.
        /// </summary>
        private void UpdateMapCenterLocation(double Lat, double Lon)
        {
            if (Lat == 0 && Lon == 0 && this.drawMapOverlayNotCalled)
            {
                this.drawMapOverlayNotCalled = false;
                Application.MyApplication.RunOnUiThread(() =>
                {
                    btnCurrentLoc_Click(null, null);
                });
                return;
            }

            Xamarin.Geolocation.Position position = new Xamarin.Geolocation.Position();
            position.Latitude = Lat;
            position.Longitude = Lon;

            Application.LogIt (string.Format ("{0}, {1}", Lat, Lon));

            new System.Threading.Thread(
                new System.Threading.ThreadStart(() => {
                    Application.MyApplication.UpdateGpsInfo(position, false);
                })).Start();
        }

        #region Address Display Methods

        /// <summary>
        /// Shows the application's current address, or the placeholder if it is empty.
        /// </summary>
        public void DisplayAddress()
        {
            DisplayAddress(Application.CurrentAddress.Address);
        }

        /// <summary>
        /// A null or empty address shows "Current Location ...", so the button never goes blank.
        /// </summary>
        public void DisplayAddress(string pAddress)
        {
            string Address = pAddress;
            if (StringUtils.IsNullOrEmpty(Address))
            {
                Address = "Current Location ...";
            }
            Application.LogIt("Display Address To: " + Address);
            btnAddress.Text = Address;
        }

        #endregion

        /// <summary>
        /// Has no await, so it runs synchronously to the end. When asked, it re-centres on the
        /// current address; it then shows that address and starts UpdateCurrentDrivers on a new
        /// thread.
        /// </summary>
        public async void UpdateGPSPosition(bool pCenterMapOnPosition)
        {
            if (pCenterMapOnPosition == true)
            {
                map.Controller.AnimateTo(new Android.GoogleMaps.GeoPoint(Application.CurrentAddress.LatitudeE6, Application.CurrentAddress.LongitudeE6));
            }

            DisplayAddress();

            new System.Threading.Thread(new System.Threading.ThreadStart(UpdateCurrentDrivers)).Start();
        }

		/// <summary>
		/// Replaces the activity's content view, so every view field is looked up fresh. Because a
		/// view can have only one parent, the shared map is taken out of its old parent before it
		/// is added to frmMap. A failure during that move is logged, and the screen carries on.
		/// </summary>
		private void SelectDriverLoadViews ()
		{            
            this.mContext.SetContentView(Resource.Layout.footer_layout);

            rlHeaderBar = this.mContext.FindViewById<RelativeLayout>(Resource.Id.rlHeaderBar);
            imgHeaderBar = this.mContext.FindViewById<ImageView>(Resource.Id.imgHeaderBar);
            imgLogo = this.mContext.FindViewById<ImageView>(Resource.Id.imgLogo);
            lblTitle = this.mContext.FindViewById<TextView>(Resource.Id.lblTitle);
            btnLogin = this.mContext.FindViewById<ImageButton>(Resource.Id.btnLogin);
			llDriverList = this.mContext.FindViewById<LinearLayout>(Resource.Id.llDriverList);
            btnDriverList = this.mContext.FindViewById<Button>(Resource.Id.btnDriverList);
            lblNoDrivers = this.mContext.FindViewById<TextView>(Resource.Id.lblNoDrivers);
            lblClosestDriver = this.mContext.FindViewById<TextView>(Resource.Id.lblClosestDriver);
			llDriverCount = this.mContext.FindViewById<LinearLayout>(Resource.Id.llDriverCount);
            imgClosestMinsNum1 = this.mContext.FindViewById<ImageView>(Resource.Id.imgClosestMinsNum1);
            imgClosestMinsNum2 = this.mContext.FindViewById<ImageView>(Resource.Id.imgClosestMinsNum2);
            lblMinutes = this.mContext.FindViewById<TextView>(Resource.Id.lblMinutes);
            frmMap = this.mContext.FindViewById<FrameLayout>(Resource.Id.frmMap);
            imgMapPin = this.mContext.FindViewById<ImageView>(Resource.Id.imgMapPin);
            btnSearch = this.mContext.FindViewById<ImageButton>(Resource.Id.btnSearch);
            btnCurrentLoc = this.mContext.FindViewById<ImageButton>(Resource.Id.btnCurrentLoc);
            btnPickUp = this.mContext.FindViewById<Button>(Resource.Id.btnPickUp);
			lblVersion = this.mContext.FindViewById<TextView>(Resource.Id.lblVersion);
            btnAddress = this.mContext.FindViewById<Button>(Resource.Id.btnAddress);

            if (map == null)
            {
                map = Application.Map;
            }

            try
            {
                if (map.Parent != null)
                {
                    Application.LogIt(map.Parent.ToString());
                    // Only a FrameLayout parent is handled. With any other parent, as gives null
                    // and the call throws into the catch below.
                    Android.Widget.FrameLayout parentView = (map.Parent) as Android.Widget.FrameLayout;
                    parentView.RemoveView(map);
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
        
        /// <summary>
        /// Awaits the nearby-driver fetch for the current address, stores the result app-wide and
        /// draws its LocalDrivers on the UI thread. Any failure is swallowed, and the old pins
        /// stay.
        /// </summary>
        private async void UpdateCurrentDrivers()
        {
            try
            {
                TalraTix.DriversContainer drivers = await Application.CurrentAddress.GetNearByDriversSync();

                Application.CurrentDrivers = drivers;
                Application.MyApplication.RunOnUiThread(() => 
                {
                    DisplayDrivers(Application.CurrentDrivers.LocalDrivers);
                });
            }
            catch (Exception)
            {
            }
        }

		/// <summary>
		/// The location overlay is created once. It is added only if no overlay of exactly that
		/// type is on the map, so repeated Show calls do not stack copies, and location updates are
		/// switched on if they are off.
		/// </summary>
		private void AddOverlays ()
		{
			if (myLocationOverlay == null)
			{			
				myLocationOverlay = new Android.GoogleMaps.MyLocationOverlay(Application.MyApplication, map);		
			}
			
			if (map.Overlays.FirstOrDefault(c => c.GetType() == typeof(Android.GoogleMaps.MyLocationOverlay)) == null)
			{
				map.Overlays.Add(myLocationOverlay);
			}
			
			if (myLocationOverlay.IsMyLocationEnabled == false)
			{
				myLocationOverlay.EnableMyLocation();				
			}
		}
		
		/// <summary>
		/// Takes off only the pins in OverlaysList. A failure on one pin is ignored, and the
		/// finally block resets the list even if the loop throws. The map is redrawn afterwards.
		/// </summary>
		public void RemoveOverlays()
		{
			if (OverlaysList != null)
			{
				try
				{
					foreach (DriverOverlay Overlay in OverlaysList)
					{
						try
						{
							if (map.Overlays.Contains(Overlay))
								map.Overlays.Remove(Overlay);
						}
						catch (Exception)
						{
						}
					}
				}
				finally
				{
					OverlaysList = new List<DriverOverlay>();
				}
			}
	        map.Invalidate();
		}

		/// <summary>
		/// Uses the overlay fix first, then the current address. With neither, the coordinates stay
		/// as they were. CurrentReservation and its PickUpAddress must already exist.
		/// </summary>
		private void SetCurrentReservationPickUpAddress()
		{
			if ((myLocationOverlay != null) && (myLocationOverlay.MyLocation != null))
			{
				Application.CurrentReservation.PickUpAddress.Latitude = ((decimal)myLocationOverlay.MyLocation.LatitudeE6 / 1000000);
				Application.CurrentReservation.PickUpAddress.Longitude = ((decimal)myLocationOverlay.MyLocation.LongitudeE6 / 1000000);
			}
			else if (Application.CurrentAddress != null)
			{
				Application.CurrentReservation.PickUpAddress.Latitude = Application.CurrentAddress.Latitude;
				Application.CurrentReservation.PickUpAddress.Longitude = Application.CurrentAddress.Longitude;
			}
		}

        /// <summary>
        /// When any driver lacks MinsAway, it asks MapHelper for driving times from the pick-up
        /// point to every driver and applies them only if the counts match, pairing results with
        /// drivers by index. When none lack it, blanks become "0" and a single entry is returned,
        /// whose TravelTime is the Min of the MinsAway texts (non-numeric ones read as "0"). An
        /// empty list returns an empty result.
        /// </summary>
        private List<LanvoDex.GPS.DrivingDistance> GetDriversDrivingDistance()
        {
            List<LanvoDex.GPS.DrivingDistance> DriversDist = new List<LanvoDex.GPS.DrivingDistance>();

            List<TalraTix.RideDriver> Drivers  = pDriverList.ToList ();
			int DriversWithoutMins = Drivers.Where(c => StringUtils.IsNullOrEmpty(c.MinsAway)).Count();
            if (DriversWithoutMins > 0)
            {
                if ((Application.CurrentReservation == null)) Application.CurrentReservation = new TalraTix.RideReservation();
                decimal pickUpLatitude = Application.CurrentReservation.PickUpAddress.Latitude;
                decimal pickUpLongitude = Application.CurrentReservation.PickUpAddress.Longitude;
                LanvoDex.GPS.Coordinate OriginalCoord = new LanvoDex.GPS.Coordinate(pickUpLatitude, pickUpLongitude);

                List<LanvoDex.GPS.Coordinate> Destinations = new List<LanvoDex.GPS.Coordinate>();
                Destinations = (from c in pDriverList.ToList() select new LanvoDex.GPS.Coordinate() { Latitude = c.GPS.Latitude, Longitude = c.GPS.Longitude }).ToList();

                DriversDist = LanvoDex.GPS.MapHelper.DrivingDistance(OriginalCoord, Destinations);

                bool HasMatch = pDriverList.Count == DriversDist.Count;
                if (HasMatch == true)
                {
                    for (int i = 0; i < DriversDist.Count; i++)
                    {			
						// Server time is UTC plus the stored offset in seconds, so driver GPS
						// times are aged against the server clock, not the device's. Worked: GPS
						// time 10:00 and server time 10:03 give 3 minutes; with a GPSAge of 5, the
						// driving time is used.
						DateTime ServerTime = DateTime.UtcNow.AddSeconds(Utils.AppInfo.ServerTimeOffset);
						
						if (StringUtils.IsNullOrEmpty(pDriverList[i].GPS.GpsTime)==false)
						{
							double Mins = ServerTime.Subtract (StringUtils.ToDateTime(pDriverList[i].GPS.GpsTime)).TotalMinutes;
							if (Mins <= Application.CurrentDrivers.GPSAge)
							{
	                        	// For example, a travel time of 7 becomes "07". The "00" format
	                        	// already gives at least two digits.
	                        	pDriverList[i].MinsAway = DriversDist[i].TravelTime.ToString("00").PadLeft(2, '0');
							}
							else
							{
								// A GPS time older than GPSAge minutes, or missing (below), gives
								// "0".
								pDriverList[i].MinsAway = "0";
							}
						}
						else
						{
							pDriverList[i].MinsAway = "0";
						}
                    }
                }
            }
            else if ((pDriverList.Count > 0))
            {
                pDriverList.ForEach(c => c.MinsAway = StringUtils.IsNullOrEmpty(c.MinsAway) ? "0" : c.MinsAway);
                DriversDist.Add(new LanvoDex.GPS.DrivingDistance()
                {
                    TravelTime = Convert.ToDecimal(pDriverList.ToList().Min(c => StringUtils.IsNumeric(c.MinsAway) ? c.MinsAway : "0"))
                });
            }

			return DriversDist;
		}

        /// <summary>
        /// Replaces the shared list (null becomes empty), removes the old pins and adds one pin per
        /// driver. A driver whose pin throws while being built is skipped. Then the count box is
        /// updated, and the application shows its excluded-city notice.
        /// </summary>
        private void DisplayDrivers(List<TalraTix.RideDriver> pDriverList)
        {
            if ((pDriverList == null))
            {
                pDriverList = new List<TalraTix.RideDriver>();
            }
            SelectDriverMap.pDriverList = pDriverList;

            RemoveOverlays();

            foreach (TalraTix.RideDriver c in pDriverList)
            {
                DriverOverlay overlay = null;
                try
                {
                    // A latitude magnitude above 180 cannot be degrees, so both values are taken
                    // as microdegrees and divided down in place; for example, 40712776 becomes
                    // 40.712776.
                    if (Math.Abs(c.GPS.Latitude) > 180)
                    {
                        c.GPS.Latitude = c.GPS.Latitude / 1000000;
                        c.GPS.Longitude = c.GPS.Longitude / 1000000;
                    }
                    var drawable = mContext.Resources.GetDrawable(Resource.Drawable.pin_driver);
                    overlay = new DriverOverlay (drawable, c, this);
                }
                catch (Exception)
                {
                }
                // If building the pin failed, overlay is null here and no pin is added.
                if (overlay != null)
                {
                    map.Overlays.Add(overlay);
                    OverlaysList.Add(overlay);
                }

                DisplayVIPDriver();
            }
            
            DisplayDriverCount(pDriverList);
            Application.ShowNoDriversAvailableForExcludedCities();
        }

        /// <summary>
        /// A null or empty list hides the count images and labels and shows the no-drivers label.
        /// Any exception here is swallowed, and the views stay as they were.
        /// </summary>
        private void DisplayDriverCount(List<TalraTix.RideDriver> pDriverList)
        {
            try
            {
                if (pDriverList == null || pDriverList.Count == 0)
                {
                    imgClosestMinsNum1.Visibility = Android.Views.ViewStates.Gone;
                    imgClosestMinsNum2.Visibility = Android.Views.ViewStates.Gone;
                    lblMinutes.Visibility = Android.Views.ViewStates.Gone;
                    lblClosestDriver.Visibility = Android.Views.ViewStates.Gone;
                    lblNoDrivers.Visibility = Android.Views.ViewStates.Visible;
                }
                else
                {
                    lblClosestDriver.Text = "MIN. AWAY";
                    imgClosestMinsNum1.Visibility = Android.Views.ViewStates.Visible;
                    imgClosestMinsNum2.Visibility = Android.Views.ViewStates.Visible;
                    lblMinutes.Visibility = Android.Views.ViewStates.Visible;
                    lblClosestDriver.Visibility = Android.Views.ViewStates.Visible;
                    lblNoDrivers.Visibility = Android.Views.ViewStates.Gone;
                    lblMinutes.Text = pDriverList.Count == 1 ? "DRIVER CLOSEST" : "DRIVERS CLOSEST";
                    // Counts above 99 show "99", the most two digits hold. Each digit d uses image
                    // index d+1.
                    string DriverCount = (pDriverList.Count > 99 ? "99" : pDriverList.Count.ToString("00").PadLeft(2, '0'));

                    // Worked: 7 drivers give "07". The left digit 0 uses index 1 and the right
                    // digit 7 uses index 8.
                    int image1ResourceID = Utils.MyImageResourceIDs.NumbersImageResourceID[1];
                    int image2ResourceID = Utils.MyImageResourceIDs.NumbersImageResourceID[1];

                    image1ResourceID = Utils.MyImageResourceIDs.NumbersImageResourceID[Convert.ToInt32(StringUtils.Left(DriverCount, 1)) + 1];
                    image2ResourceID = Utils.MyImageResourceIDs.NumbersImageResourceID[Convert.ToInt32(StringUtils.Right(DriverCount, 1)) + 1];

                    imgClosestMinsNum1.SetImageResource(image1ResourceID);
                    imgClosestMinsNum2.SetImageResource(image2ResourceID);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Skipped while the help alert is due. A logged-in passenger (PassengerID &gt; 0) matches
        /// favorite or referred drivers; a guest matches the driver whose cell equals the formatted
        /// VIP code. The first match is taken by referred order, then favorite order, then
        /// MinsAway. For the same driver as last time, the form is held back within five minutes of
        /// Updated or while it is already displayed; a different driver shows at once.
        /// </summary>
        private void DisplayVIPDriver ()
		{			
			if (this.ShowHelp)
			{
				return;
			}

			TalraTix.RideDriver Driver = null;
			if ((pDriverList != null))
			{				
				string VIPCode = StringUtils.FormattedPhoneNumber(Application.CurrentFileInfo.VIPCode);
				var VipDrivers = pDriverList.Where(c => ((c.Favorite || c.Referred) && (Application.MyProfile.PassengerID > 0))
				                                   || (c.DriverCell == VIPCode && Application.MyProfile.PassengerID <= 0));
				Driver = VipDrivers.OrderBy(c => c.ReferredSortOrder).ThenBy(c => c.FavoriteSortOrder).ThenBy(c => c.MinsAway).FirstOrDefault();
			}

			if (Driver == null)
			{
				return;
			}

			if (Driver.DriverID == MyLastDriverVIP.DriverID)
			{
				DateTime now = DateTime.Now;
				TimeSpan Diff = now.Subtract(MyLastDriverVIP.Updated);
				if (Diff.TotalMinutes <= 5)
				{
					return;
				}
				if (Passenger.Views.SelectVIPDriver.FormDisplayed)
				{
					return;
				}
			}
            Passenger.Views.SelectVIPDriver selectVIPDriver = new Passenger.Views.SelectVIPDriver(Driver);
            selectVIPDriver.Show();
		}

        private partial class DriverOverlay : Android.GoogleMaps.ItemizedOverlay
        {
            /// <summary>
            /// Always holds exactly the one item built in the constructor: the driver's point, with
            /// the name as title and MinsAway as snippet.
            /// </summary>
            private List<Android.GoogleMaps.OverlayItem> items;
            public bool Selected;
            private string tapMessage;
            private TalraTix.RideDriver driver;
            private SelectDriverMap parent;

            /// <summary>
            /// BoundCenterBottom places the marker so its bottom centre sits on the point. Populate
            /// must run after items is filled, because the base class then reads Size and
            /// CreateItem.
            /// </summary>
            public DriverOverlay(Android.Graphics.Drawables.Drawable pMarker, TalraTix.RideDriver pDriver, SelectDriverMap pParent)
                : base(BoundCenterBottom(pMarker))
            {
                driver = pDriver;
                parent = pParent;
                items = new List<Android.GoogleMaps.OverlayItem>();
                items.Add(new Android.GoogleMaps.OverlayItem(new Android.GoogleMaps.GeoPoint(pDriver.GPS.LatitudeE6, pDriver.GPS.LongitudeE6), pDriver.DriverName, pDriver.MinsAway));
                Populate();
            }

            protected override Java.Lang.Object CreateItem(int i)
            {
                return items[i];
            }

            public override int Size()
            {
                return items.Count();
            }

            /// <summary>
            /// Stores the message, then takes the same path as a tap on the single pin.
            /// </summary>
            public void Tap(string pMessage)
            {
                tapMessage = pMessage;
                OnTap(0);
            }

            /// <summary>
            /// Passes false for shadow on every call, so no shadow is drawn.
            /// </summary>
            public override void Draw(Android.Graphics.Canvas canvas, Android.GoogleMaps.MapView mapView, bool shadow)
            {
                base.Draw(canvas, mapView, false);
            }

            /// <summary>
            /// While the pick-up button is hidden, the tap is consumed and nothing else happens.
            /// Otherwise it stores the address text as the pick-up address. It then builds a list
            /// with the tapped driver first and the others after, in MinsAway order, clears the
            /// pins and opens the driver selection list. Returning true marks the tap as handled.
            /// </summary>
            protected override bool OnTap(int index)
            {
                if (parent.btnPickUp.Visibility != Android.Views.ViewStates.Visible)
                {
                    return true;
                }

                if ((Application.CurrentReservation == null))
                {
                    Application.CurrentReservation = new TalraTix.RideReservation();
                }
                Application.CurrentReservation.SetPickUpAddress(SelectDriverMap.btnAddress.Text, false);

                List<TalraTix.RideDriver> drivers = new List<TalraTix.RideDriver>();
                drivers.Add(driver);
                drivers.AddRange(SelectDriverMap.pDriverList.Where(c => c.DriverID != driver.DriverID).OrderBy(c => c.MinsAway).ToArray());

                parent.RemoveOverlays();
                Utils.AppInfo.CurrentStep = Enums.PassengerStep.SelectDriver;

                SelectDriver selectDriver = new SelectDriver(drivers);
                selectDriver.Show();
                return true;
            }
        }
	}
}
