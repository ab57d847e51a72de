/*
 * Main launcher activity of a passenger ride app. It also holds the app-wide state in static
 * fields (account, profile, current reservation, current address, drivers) that other code reads
 * and replaces. OnCreate sets the account number, analytics and crash reporting, then calls
 * InitDevice, which gathers phone identity and restores the encrypted device file. InitServices
 * starts location and push registration, and InitApp picks either the account-prompt path or
 * device login. Location fixes from the Geolocator, the LocationManager or UpdateGpsInfo are
 * reverse-geocoded into CurrentAddress and saved to preferences. A six-second pulse timer polls
 * reservations and replays their push alerts on the UI thread. Every external-storage file and
 * shared-preference set is keyed by AccountNo, so mAccountNo must be set first.
 */
namespace Passenger
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Net;
	using System.Net.Security;
	using System.Security.Cryptography.X509Certificates;
	using System.Text;
	using System.Threading;
	using Android.App;
	using Android.Content;
	using Android.Content.PM;
	using Android.GoogleMaps;
	using Android.Locations;
	using Android.OS;
	using Android.Provider;
	using Android.Runtime;
	using Android.Telephony;
	using Android.Views;
	using Android.Views.InputMethods;
	using Android.Widget;
	using BugSense.Core.Model;
	using BugSense.Xamarin;
	using Com.Garrinia;
	using Com.Garrinia.Push;
	using Com.Flurry.Android;
	using Newtonsoft.Json;
	using Passenger.Controls;
	using Passenger.Enums;
	using Passenger.Forms;
	using Passenger.Navigation;
	using Passenger.Utils;
	using Passenger.Views;
	using PushSharp.Client;
	using TalraTix;
	using LanvoDex;
	using LanvoDex.Controls;
	using LanvoDex.GPS;
	using Xamarin.Geolocation;

	/// <summary>
	/// SingleTask launch mode makes a relaunch reuse this instance and deliver the new intent
	/// through OnNewIntent instead of creating a second activity.
	/// </summary>
	[Activity(MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait, AlwaysRetainTaskState = true, WindowSoftInputMode = SoftInput.AdjustPan, LaunchMode = Android.Content.PM.LaunchMode.SingleTask)]
	public class Application : MapActivity, ILocationListener
	{
		/// <summary>
		/// As a side effect, an empty account number is written back as "ST001". The result is
		/// false only for ST001 and SLCPT01 (case-insensitive) and true for every other account,
		/// including "512", which AccountNo still reports as ST001.
		/// </summary>
		public static bool IsFleetApp
		{
			get
			{
				if (StringUtils.IsNullOrEmpty(mAccountNo))
				{
					mAccountNo = "ST001";
				}

				if (!mAccountNo.Equals("ST001", StringComparison.CurrentCultureIgnoreCase))
				{
					return !mAccountNo.Equals("SLCPT01", StringComparison.CurrentCultureIgnoreCase);
				}

				return false;
			}
		}

		/// <summary>
		/// Both SLCPT01 and 512 are reported as ST001, and so is an empty value. Because every file
		/// name and preference set is built from this value, those three accounts share the same
		/// stored data.
		/// </summary>
		public static string AccountNo
		{
			get
			{
				if (!StringUtils.IsNullOrEmpty(mAccountNo))
				{
					if (mAccountNo.Equals("SLCPT01", StringComparison.CurrentCultureIgnoreCase))
					{
						return "ST001";
					}

					if (mAccountNo.Equals("512", StringComparison.CurrentCultureIgnoreCase))
					{
						return "ST001";
					}
				}
				else
				{
					return "ST001";
				}

				return mAccountNo;
			}
		}

		/// <summary>
		/// Each path property is recomputed on every read as "&lt;external storage
		/// root&gt;/&lt;AccountNo&gt;&lt;name&gt;", so account ST001 gives
		/// ".../ST001SimulatedDriverData.dat". Changing mAccountNo moves every file at once.
		/// </summary>
		private static string mSimulatedDriverData
		{
			get
			{
				return Path.Combine(global::Android.OS.Environment.ExternalStorageDirectory.Path, string.Format("{0}SimulatedDriverData.dat", AccountNo));
			}
		}

		/// <summary>
		/// Holds the encrypted MyFileInfo JSON that SaveFileInfoToDevice writes and InitDevice
		/// reads. Whether this file exists decides if a promo code is asked for.
		/// </summary>
		private static string mPhoneFile
		{
			get
			{
				return Path.Combine(global::Android.OS.Environment.ExternalStorageDirectory.Path, string.Format("{0}LargeminiCellTest.dat", AccountNo));
			}
		}

		private static string mTestFile
		{
			get
			{
				return Path.Combine(global::Android.OS.Environment.ExternalStorageDirectory.Path, string.Format("{0}AccountData.dat", AccountNo));
			}
		}

		/// <summary>
		/// Holds the encrypted profile JSON written by SaveProfile and read by LoadProfile, saved
		/// without its reservation list.
		/// </summary>
		private static string mProfileFile
		{
			get
			{
				return Path.Combine(global::Android.OS.Environment.ExternalStorageDirectory.Path, string.Format("{0}Profile.dat", AccountNo));
			}
		}

		/// <summary>
		/// Holds the push registration ID in plain text, as created by CreatePushMessageID.
		/// </summary>
		private static string mPushFile
		{
			get
			{
				return Path.Combine(global::Android.OS.Environment.ExternalStorageDirectory.Path, string.Format("{0}PushInfo.dat", AccountNo));
			}
		}

		/// <summary>
		/// Target of LogIt. Before OnCreate sets the account, this is ST001Passenger.log.
		/// </summary>
		private static string mLogFile
		{
			get
			{
				return Path.Combine(global::Android.OS.Environment.ExternalStorageDirectory.Path, string.Format("{0}Passenger.log", AccountNo));
			}
		}

		/// <summary>
		/// The timer is stopped before the reference is dropped. A later null MyMap also lets the
		/// pulse timer stop skipping its DriverEnRoute ticks.
		/// </summary>
		public void DismissMap()
		{
			if (MyMap != null)
			{
				MyMap.StopTimer();
				MyMap = null;
			}
		}

		public void HideViews()
		{
		}

		/// <summary>
		/// Sends the same text to four analytics sinks. The last one needs MyApplication, which is
		/// only set in OnCreate.
		/// </summary>
		public static void LogEvent(string pBreadcrumb)
		{
			BugSenseHandler.Instance.LeaveBreadCrumb(pBreadcrumb);
			BugSenseHandler.Instance.SendEventAsync(pBreadcrumb);
			FlurryAgent.LogEvent(pBreadcrumb);
			Garrinia.GetInstance(MyApplication).LogCustomEvent(pBreadcrumb);
		}

		public override void OnLowMemory()
		{
			base.OnLowMemory();
		}

		/// <summary>
		/// Installed in OnCreate as the process-wide certificate callback. It accepts a server only
		/// when the platform reports no policy errors, so a name mismatch or an untrusted chain
		/// fails the request.
		/// </summary>
		public static bool Validator(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			return sslPolicyErrors == SslPolicyErrors.None;
		}

		/// <summary>
		/// Dialog ID handled by OnCreateDialog.
		/// </summary>
		public const int DIALOG_DOWNLOAD_PROGRESS = 0;
		/// <summary>
		/// GetTestMode returns this value only when the stored TestingApp preference is false.
		/// </summary>
		private static bool mForceTestMode = false;
		private static string mFleetName = "";
		/// <summary>
		/// Raw account number, loaded from a string resource in OnCreate. Other code reads it
		/// through AccountNo.
		/// </summary>
		private static string mAccountNo = "";
		/// <summary>
		/// Becomes null when InitDevice cannot decrypt the device file. LoginDevice and
		/// SaveFileInfoToDevice recreate it before use.
		/// </summary>
		public static MyFileInfo CurrentFileInfo = new MyFileInfo();
		public static RideAccount MyAccount = new RideAccount();
		public static RidePassenger MyProfile = new RidePassenger();
		/// <summary>
		/// Replaced by the pulse timer when the server's last reservation has a different number.
		/// UpdateGpsInfo also replaces it when it has no pickup latitude.
		/// </summary>
		public static RideReservation CurrentReservation = new RideReservation();
		/// <summary>
		/// SetCurrentGPSAddress fills this object in place, and UpdateGpsInfo may swap in another
		/// instance.
		/// </summary>
		public static GPSInfo CurrentAddress = new GPSInfo();
		public static DriversContainer CurrentDrivers = new DriversContainer();
		/// <summary>
		/// While true, OnResume does not register the network receiver, because InitDevice already
		/// did.
		/// </summary>
		public static bool IsAppStartingUp = true;
		public static GooglePlacesItem LastAddressSelected = null;

		public DateTime AppStartTime = DateTime.Now; 
		public RequestRide RequestRideView = null;
		public DriverArrived DriverArrivedView = null;
		public SelectCard SelectCardView = null;
		public CreditCardList CreditCardListView = null;
		public RatingSubmitted RatingSubmittedView = null;
		public PromoCode PromoCodeView = null;
		public Views.ChangePassword ChangePasswordView = null;
		public static SelectVIPDriver MySelectVIPDriver = null;
		public static SelectServiceTip MyServiceTip = null;
		public SelectDriverMap MySelectDriverMap;
		public bool DisplayRateAppPassLikes;
		public bool AskToSendFeedbackPassDislikes;
		private static System.Timers.Timer mPulseTimer;
		public bool GpsCenterMap;
		/// <summary>
		/// Last fix handled by UpdateGpsInfo. It is compared with a new fix to decide whether to
		/// geocode again.
		/// </summary>
		public static GPSInfo myCurrentGpsInfo = null;
		/// <summary>
		/// Serializes SaveLastKnownGPS, which runs on the background threads started by
		/// UpdateGpsInfo.
		/// </summary>
		private object mLockSave = new object();
		public static List<GPSInfo> MySimulatedGPSData = new List<GPSInfo>();
		/// <summary>
		/// Set first thing in OnCreate. The static helpers dereference it, so none of them may run
		/// earlier.
		/// </summary>
		public static Application MyApplication;
		public static ProgressDialog MyProgressDlg;
		public static ProgressBar mProgressBar;
		/// <summary>
		/// At most one layout dialog at a time; null means none is showing.
		/// </summary>
		protected Dialog mDisplayDialog;
		private LocationManager mLocationManager;
		private Geocoder mGeoCoder;
		private Location mLastKnownLocation;
		public Forms.Map MyMap;
		public Geolocator MyGeoLocator;
		private bool mSlideupShouldBeRequested = false;
		private static bool mExceptionSetUp = false;
		/// <summary>
		/// Null means unregistered. OnStop clears it so that OnResume can register it again.
		/// </summary>
		private NetworkStateChanged mWiFiReceiver = null;
		/// <summary>
		/// Re-entry guard for OnLocationChanged. A fix that arrives while another is being geocoded
		/// is dropped.
		/// </summary>
		public static bool mLocationProcessing = false;

		public static void LogIt(string pMessage)
		{
			LogIt(pMessage, false);
		}

		/// <summary>
		/// Writes only when pForceLog is set or the LoggingEnabled preference is on. If
		/// MyApplication is not yet set, only forced messages get through. Each line is appended as
		/// "&lt;local time&gt; - &lt;message&gt;" with CRLF, and any IO failure is swallowed, so
		/// logging never throws to the caller.
		/// </summary>
		public static void LogIt(string pMessage, bool pForceLog)
		{
			if (pForceLog || (MyApplication != null && MyApplication.LoggingEnabled))
			{
				Console.WriteLine(pMessage);

				try
				{
					if (!Directory.Exists(Path.GetDirectoryName(mLogFile)))
					{
						Directory.CreateDirectory(Path.GetDirectoryName(mLogFile));
					}

					File.AppendAllText(mLogFile, string.Format("{0} - {1}\r\n", DateTime.Now, pMessage));
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// The while loops run at most once, since each body sets its view to null. A failing
		/// Dismiss on those two views is swallowed, while the RequestRideView dismissal runs
		/// outside any try.
		/// </summary>
		public void ReleaseViews()
		{
			CreditCardListView = null;

			SelectCardView = null;

			try
			{
				while (DriverArrivedView != null)
				{
					DriverArrivedView.Dismiss();
					DriverArrivedView = null;
				}
			}
			catch (Exception)
			{
			}

			try
			{
				while (RatingSubmittedView != null)
				{
					RatingSubmittedView.Dismiss();
					RatingSubmittedView = null;
				}
			}
			catch (Exception)
			{
			}

			if (RequestRideView != null)
			{
				RequestRideView.Dismiss();
				RequestRideView = null;
			}
		}

		/// <summary>
		/// System.Timers raises Elapsed on a thread-pool thread, so the handler posts its UI work
		/// with RunOnUiThread.
		/// </summary>
		public void InitPulseTimer()
		{
			mPulseTimer = new System.Timers.Timer(6000);
			mPulseTimer.Elapsed += new System.Timers.ElapsedEventHandler(mPulseTimer_Elapsed);
			mPulseTimer.Start();
		}

		/// <summary>
		/// Fires every six seconds. The tick is skipped while a map is open during DriverEnRoute,
		/// and the timer keeps running in that case. Otherwise the timer is stopped around the
		/// blocking reservation fetch so ticks do not pile up while it waits, then restarted.
		/// </summary>
		void mPulseTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			Passenger.Utils.PushMessageController pmc;
			RideReservation last;

			LogIt("PlusarTrigger " + AppInfo.CurrentStep);

			if (MyMap != null && AppInfo.CurrentStep == Enums.PassengerStep.DriverEnRoute)
			{
				return;
			}

			mPulseTimer.Stop();

			RidePassenger res = MyProfile.GetReservationSync();

			if (res.ReservationList != null && res.ReservationList.Count > 0)
			{
				// The server's last listed reservation counts as the current one.
				last = res.ReservationList.Last();

				// Example: local reservation 100, server last 101. CurrentReservation becomes 101
				// and its PushAlertCode is replayed as if the push had just arrived.
				if (CurrentReservation == null || CurrentReservation.ReservationNo != last.ReservationNo)
				{
					CurrentReservation = last;

					pmc = new Passenger.Utils.PushMessageController();
					pmc.AlertCode = (PushMessageCodes)CurrentReservation.PushAlertCode;

					RunOnUiThread(() =>
					{
						pmc.ProcessAlert();
					});
				}
				else if (AppInfo.CurrentStep == Enums.PassengerStep.SelectDriverMap)
				{
					pmc = new Passenger.Utils.PushMessageController();
					pmc.AlertCode = (PushMessageCodes)CurrentReservation.PushAlertCode;

					RunOnUiThread(() =>
					{
						pmc.ProcessAlert();
					});
				}
			}
			else
			{
				LogIt(string.Format("Profile Reservation List Invalid for ID: {0}", AppInfo.CurrentStep.ToString()));
			}

			mPulseTimer.Start();
		}

		public static void FixCCList()
		{
			// ToList copies the matches first, so removing them from CardList does not change a
			// collection that is still being enumerated.
			List<RideCard> list = MyProfile.CardList.Where(p => StringUtils.IsNullOrEmpty(p.CardNumberDisplay)).ToList();

			if (list.Count > 0)
			{
				foreach (RideCard card in list)
				{
					MyProfile.CardList.Remove(card);
				}
			}
		}

		/// <summary>
		/// Hands the step machine whether OK was pressed. OnBackPressed passes false.
		/// </summary>
		public static void ProcessStep(bool pOkPressed)
		{
			PassengerProcess.EntryPointAsync(pOkPressed);
		}

		public static void DisplayStep()
		{
			PassengerProcess.DisplayStep();
		}

		/// <summary>
		/// The please-wait dialog is hidden after the message is shown, so an error does not leave
		/// a spinner over it.
		/// </summary>
		public static void ShowErrorMessage(string title, string errorMessage)
		{
			MessageForm frm = new MessageForm(title, errorMessage);
			frm.Show();

			HidePleaseWait();
		}

		private static void DisplayNetworkDown(string pMsg)
		{
			DisplayNetworkDown(pMsg, "Network Operations Failure");
		}

		/// <summary>
		/// The text is the message, a blank line, then the connection hint.
		/// </summary>
		private static void DisplayNetworkDown(string pMsg, string pTitle)
		{
			StringBuilder str = new StringBuilder(pMsg + "\r\n\r\n");

			str.AppendLine("Please check your phone for an active internet connection.");

			MessageForm frm = new MessageForm(pTitle, str.ToString());
			frm.Show();
		}

		/// <summary>
		/// Reuses the ID stored in the push file. Otherwise a new GUID is made and saved. If that
		/// save fails the error is ignored, and a different GUID is produced on the next run.
		/// </summary>
		public static string CreatePushMessageID()
		{
			if (File.Exists(mPushFile))
			{
				PhoneInfo.PushMessageRegistrationID = File.ReadAllText(mPushFile);
			}
			else
			{
				Guid id = System.Guid.NewGuid();

				PhoneInfo.PushMessageRegistrationID = id.ToString();

				try
				{
					File.WriteAllText(mPushFile, PhoneInfo.PushMessageRegistrationID);
				}
				catch (Exception)
				{
				}
			}

			return PhoneInfo.PushMessageRegistrationID;
		}

		/// <summary>
		/// Stored under TestingApp in the "&lt;AccountNo&gt;ProfileSettings" preference set, the
		/// same set LoggingEnabled uses.
		/// </summary>
		internal static void SaveTestMode(bool pRunAsTest)
		{
			try
			{
				ISharedPreferences settings = MyApplication.GetSharedPreferences(string.Format("{0}ProfileSettings", AccountNo), FileCreationMode.Private);
				ISharedPreferencesEditor editor = settings.Edit();
				editor.PutBoolean("TestingApp", pRunAsTest);
				editor.Commit();
			}
			catch (Exception ex)
			{
				LogIt("Save TestMode " + ex.Message);
			}
		}

		/// <summary>
		/// True when the stored flag is true, otherwise mForceTestMode. Unlike SaveTestMode, a
		/// failure here reaches the caller.
		/// </summary>
		internal static bool GetTestMode()
		{
			ISharedPreferences settings = MyApplication.GetSharedPreferences(string.Format("{0}ProfileSettings", AccountNo), FileCreationMode.Private);
			bool test = settings.GetBoolean("TestingApp", false);

			if (test)
			{
				return true;
			}

			return mForceTestMode;
		}

		/// <summary>
		/// Read from preferences on every access, so LogIt looks it up once per message. Read
		/// failures count as false, and write failures are ignored.
		/// </summary>
		public bool LoggingEnabled
		{
			get
			{
				try
				{
					ISharedPreferences settings = this.GetSharedPreferences(string.Format("{0}ProfileSettings", AccountNo), FileCreationMode.Private);
					return settings.GetBoolean("LoggingEnabled", false);
				}
				catch (System.Exception)
				{
				}

				return false;
			}

			set
			{
				try
				{
					ISharedPreferences settings = this.GetSharedPreferences(string.Format("{0}ProfileSettings", AccountNo), FileCreationMode.Private);
					ISharedPreferencesEditor editor = settings.Edit();
					editor.PutBoolean("LoggingEnabled", value);
					editor.Commit();
				}
				catch (System.Exception)
				{
				}
			}
		}

		/// <summary>
		/// The check is logged every time, but the alert shows only when the driver search radius
		/// is 0.
		/// </summary>
		public static void ShowNoDriversAvailableForExcludedCities()
		{
			LogIt("NoDrivers behind Curtain/iron " + CurrentDrivers.SearchRadius);

			if (CurrentDrivers.SearchRadius == 0)
			{
				DisplayAlertMessage("Sorry", "There are no drivers currently available for the requested departure city.  We will allow you to request a driver for the desired depature city as soon as service is restored in that city.");
			}
		}

		/// <summary>
		/// Example: version 2.1, test mode, PassengerID 55, device 7 gives
		/// "\r\r2.1TEST\r55\rDevice#7". With both IDs 0 it is just "2.1TEST". A demo account gets
		/// an extra "(Demo Account)" line.
		/// </summary>
		public static string VersionLabel
		{
			get
			{
				string label;
				string versionText = "";

				if (GetTestMode())
				{
					label = "TEST";
				}
				else
				{
					label = "";
				}

				if (MyProfile.PassengerID != 0 || MyProfile.CustomerDeviceID != 0)
				{
					versionText = string.Format("\r\r{0}{1}\r{2}\rDevice#{3}", new object[] { AppInfo.AppVersion, label, MyProfile.PassengerID, MyProfile.CustomerDeviceID });
				}
				else
				{
					versionText = string.Format("{0}{1}", new object[] { AppInfo.AppVersion, label });
				}

				if (MyProfile.IsDemoAccount)
				{
					versionText += "\r\n(Demo Account)";
				}

				return versionText;
			}
		}

		/// <summary>
		/// A (0,0) position is ignored. The work runs on a new thread because both geocoders can
		/// block, and every view change is posted back to the UI thread.
		/// </summary>
		public void UpdateGpsInfo(Position pPosition, bool pDisplayStep)
		{
			if (pPosition.Latitude == 0 && pPosition.Longitude == 0)
			{
				return;
			}

			new Thread(new ThreadStart(() =>
			{
				GPSInfo gps;

				if (AppInfo.CurrentStep == Enums.PassengerStep.SelectDriverMap)
				{
					if (MySelectDriverMap != null)
					{
						RunOnUiThread(() =>
						{
							MySelectDriverMap.DisplayAddress("Service Address");
						});
					}
				}

				gps = new GPSInfo();

				if (pPosition != null)
				{
					gps.Latitude = (decimal)pPosition.Latitude;
					gps.Longitude = (decimal)pPosition.Longitude;
					gps.Speed = (float)pPosition.Speed;
					gps.GpsTime = pPosition.Timestamp.ToString("MM/dd/yyyy HH:mm:ss.f");
					gps.Method = "Address";
				}
				else
				{
					gps.GpsTime = DateTime.UtcNow.ToString();
					gps.Method = "Unknown";
				}

				// Geocodes when there is no earlier fix, no address, or both latitude and
				// longitude differ from the earlier fix.
				if (myCurrentGpsInfo == null || StringUtils.IsNullOrEmpty(gps.Address) || (myCurrentGpsInfo.Latitude != gps.Latitude && myCurrentGpsInfo.Longitude != gps.Longitude))
				{
					try
					{
						if (gps.Latitude != 0 && gps.Longitude != 0)
						{
							bool error = false;

							try
							{
								// On success SetCurrentGPSAddress fills CurrentAddress, and gps
								// then refers to that same object. If the platform geocoder
								// throws, the map helper fills gps in place instead.
								Address addr = mGeoCoder.GetFromLocation(gps.LatitudeAsDouble, gps.LongitudeAsDouble, 1).FirstOrDefault();

								SetCurrentGPSAddress(addr);

								gps = CurrentAddress;
							}
							catch (Exception)
							{
								error = true;
							}

							if (error)
							{
								GetAddressFromLocation(gps);
							}
						}
					}
					catch (Exception ex)
					{
						Application.LogIt(string.Format("GPS_OnPositionChanged - 1 - {0}", ex.Message));
					}
				}

				// Both statics end up pointing at the same GPSInfo instance.
				myCurrentGpsInfo = gps;
				CurrentAddress = gps;

				// A reservation with no pickup latitude is replaced outright, which also drops any
				// earlier pickup data.
				if (CurrentReservation == null || CurrentReservation.PickUpAddress == null || CurrentReservation.PickUpAddress.Latitude == 0)
				{
					CurrentReservation = new RideReservation();
				}

				CurrentReservation.PickUpAddress.Latitude = gps.Latitude;
				CurrentReservation.PickUpAddress.Longitude = gps.Longitude;

				// A changed street invalidates any place name picked earlier for the pickup. The
				// pickup street holds the street alone after a place was picked, and the full
				// address once written below.
				if (CurrentReservation.PickUpAddress.Street != gps.Street && CurrentReservation.PickUpAddress.Street != gps.Address)
				{
					CurrentReservation.PickUpAddress.PlaceName = "";
				}

				CurrentReservation.PickUpAddress.Street = gps.Address;

				// After the first nonzero fix, the Geolocator stops and the fix is saved.
				// MyGeoLocator is created in InitServices, so that has to have run first.
				if (gps.Latitude != 0 && gps.Longitude != 0)
				{
					MyGeoLocator.StopListening();

					SaveLastKnownGPS();
				}

				// Either redraws the whole step or, on SelectDriverMap, moves the map. The map
				// recenters only once for each time GpsCenterMap is set, because the flag is
				// cleared right after.
				RunOnUiThread(() =>
				{
					if (pDisplayStep)
					{
						DisplayStep();
					}
					else if (AppInfo.CurrentStep == Enums.PassengerStep.SelectDriverMap && MySelectDriverMap != null)
					{
						MySelectDriverMap.UpdateGPSPosition(GpsCenterMap);
						GpsCenterMap = false;
					}
				});
			})).Start();
		}

		/// <summary>
		/// Fallback used when the platform geocoder throws. It writes "street city" and the
		/// separate fields straight into gps.
		/// </summary>
		private static void GetAddressFromLocation(GPSInfo gps)
		{
			ReverseGeoCodeDetail revGeo = MapHelper.ReverseGeoCode(gps.Latitude, gps.Longitude);

			if (gps.Latitude != 0 && gps.Longitude != 0)
			{
				// Example: Street "12 Main St", City null gives "12 Main St". When both are empty
				// the trimmed text is "", and a lone "," is also cleared.
				string addr = string.Format("{0} {1}", revGeo.Street ?? "", revGeo.City ?? "").Trim();

				if (addr.Equals(","))
				{
					addr = "";
				}

				gps.Address = addr;

				gps.Street = revGeo.Street;
				gps.City = revGeo.City;
				gps.State = revGeo.State;
				gps.ZipCode = revGeo.ZipCode;

				if (MyApplication.MySelectDriverMap != null)
				{
					if (AppInfo.CurrentStep == Enums.PassengerStep.SelectDriverMap)
					{
						// This runs on a GPS thread, so the view is updated on the UI thread.
						MyApplication.RunOnUiThread(() =>
						{
							MyApplication.MySelectDriverMap.DisplayAddress(addr);
						});
					}
				}
			}
		}

		/// <summary>
		/// CurrentAddress is stored as encrypted JSON in the "&lt;AccountNo&gt;GPSSettings"
		/// preference set, under a key of the same name. LoadLastKnownGPS reads it back.
		/// </summary>
		private void SaveLastKnownGPS()
		{
			if (CurrentAddress == null)
			{
				return;
			}

			lock (mLockSave)
			{
				string addr;

				addr = StringUtils.Encrypt(JsonConvert.SerializeObject(CurrentAddress));

				try
				{
					ISharedPreferences settings = MyApplication.GetSharedPreferences(string.Format("{0}GPSSettings", AccountNo), FileCreationMode.Private);
					ISharedPreferencesEditor editor;

					editor = settings.Edit();
					editor.PutString("GPSSettings", addr);
					editor.Commit();
				}
				catch (Exception ex)
				{
					LogIt("Save GPS " + ex.Message, true);
				}
			}
		}

		/// <summary>
		/// A missing entry gives an empty GPSInfo. Decryption or parse failures are force-logged
		/// and also give an empty GPSInfo.
		/// </summary>
		public static GPSInfo LoadLastKnownGPS()
		{
			GPSInfo addr = new GPSInfo();
			string settings = "";

			try
			{
				ISharedPreferences settingsFile = MyApplication.GetSharedPreferences(string.Format("{0}GPSSettings", AccountNo), FileCreationMode.Private);

				settings = settingsFile.GetString("GPSSettings", "");

				if (!StringUtils.IsNullOrEmpty(settings))
				{
					addr = JsonConvert.DeserializeObject<GPSInfo>(StringUtils.Decrypt(settings));
				}
				else
				{
					addr = new GPSInfo();
				}
			}
			catch (Exception ex)
			{
				LogIt(ex.Message, true);
			}

			return addr;
		}

		/// <summary>
		/// Sources are tried in order: the map overlay, the best enabled provider, the network
		/// provider, then the GPS provider. After those come the saved last fix and finally fixed
		/// default coordinates. As a side effect mLastKnownLocation is updated, which InitServices
		/// relies on.
		/// </summary>
		public GPSInfo GetCurrentGPSLocation()
		{
			GPSInfo info = new GPSInfo();

			try
			{
				if (SelectDriverMap.myLocationOverlay != null && SelectDriverMap.myLocationOverlay.MyLocation != null && SelectDriverMap.myLocationOverlay.MyLocation.LatitudeE6 != 0)
				{
					// The overlay reports microdegrees; for example, 40712776 / 1000000 gives
					// 40.712776.
					info.Latitude = (decimal)SelectDriverMap.myLocationOverlay.MyLocation.LatitudeE6 / 1000000;
					info.Longitude = (decimal)SelectDriverMap.myLocationOverlay.MyLocation.LongitudeE6 / 1000000;
				}
				else
				{
					// NoRequirement lets any enabled provider be chosen. Null means none is
					// enabled, so the named providers are tried next.
					Criteria locationCriteria = new Criteria();
					locationCriteria.Accuracy = Accuracy.NoRequirement;

					string locationProvider = mLocationManager.GetBestProvider(locationCriteria, true);

					if (locationProvider != null)
					{
						mLastKnownLocation = mLocationManager.GetLastKnownLocation(locationProvider);
					}

					if (mLastKnownLocation == null)
					{
						mLastKnownLocation = mLocationManager.GetLastKnownLocation(LocationManager.NetworkProvider);

						if (mLastKnownLocation == null)
						{
							mLastKnownLocation = mLocationManager.GetLastKnownLocation(LocationManager.GpsProvider);
						}
					}

					if (mLastKnownLocation != null)
					{
						info.Latitude = (decimal)mLastKnownLocation.Latitude;
						info.Longitude = (decimal)mLastKnownLocation.Longitude;
					}
				}
			}
			catch (Exception ex)
			{
				LogIt(string.Format("GetCurrentGPSLocation {0} {1}", ex.Message, ex.StackTrace));
			}

			// Only latitude is tested here. The fallback to fixed coordinates then needs both
			// values to be 0.
			if (info.Latitude == 0)
			{
				info = LoadLastKnownGPS();
			}

			if (info == null || (info.Latitude == 0 && info.Longitude == 0))
			{
				info = new GPSInfo();

				info.Latitude = 39.8333m;
				info.Longitude = -98.58333m;
				// The wide accuracy value marks the fixed default as a rough position.
				info.LatLonAccuracy = 6000;

				LogIt("GetCurrentGPSLocation createing GPS()");
			}

			return info;
		}

		/// <summary>
		/// Package name and version separated by a space.
		/// </summary>
		public static string Requester
		{
			get
			{
				return string.Format("{0} {1}", MyApplication.PackageName, AppInfo.AppVersion);
			}
		}

		/// <summary>
		/// Listens for connectivity-change broadcasts. OnStop unregisters it.
		/// </summary>
		private void RegisterReceivers()
		{
			mWiFiReceiver = new NetworkStateChanged();

			IntentFilter ifilter = new IntentFilter(Android.Net.ConnectivityManager.ConnectivityAction);

			this.RegisterReceiver(mWiFiReceiver, ifilter);
		}

		protected override bool IsRouteDisplayed
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// The order matters. mAccountNo is set before anything that builds file or preference
		/// names, and MyApplication before any static helper runs. Any failure in the guarded block
		/// is reported and the process is ended.
		/// </summary>
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			mAccountNo = base.GetString(2130968579);

			AppRater.EventsUntilPrompt = 1;
			AppRater.RepeatDays = 0;

			MapHelper.Bing_Key = "YOUR_BING_MAPS_KEY";

			try
			{
				MyApplication = this;
				mProgressBar = new ProgressBar(this);

				// Android requires window features to be requested before content is added, so
				// this comes before AddContentView.
				RequestWindowFeature(WindowFeatures.IndeterminateProgress);
				SetProgressBarVisibility(true);
				SetProgress(1000);

				Android.Webkit.WebView web = new Android.Webkit.WebView(this);
				web.LoadUrl("file:///android_asset/progress.html");
				web.Focusable = false;
				web.SetBackgroundColor(Android.Graphics.Color.Transparent);

				// A 150-by-150 web view showing the bundled progress page is added over the whole
				// window, offset 600 pixels from the left and 10 from the bottom.
				RelativeLayout layout = new RelativeLayout(this);
				RelativeLayout.LayoutParams webParams = new RelativeLayout.LayoutParams(150, 150);
				layout.LayoutParameters = webParams;
				layout.SetGravity(GravityFlags.Bottom);
				layout.AddView(web);

				RelativeLayout.LayoutParams layoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
				layoutParams.BottomMargin = 10;
				layoutParams.LeftMargin = 600;

				this.Window.AddContentView(layout, layoutParams);

				BugSenseHandler.Instance.InitAndStartSession(this, "YOUR_BUGSENSE_API_KEY");

				try
				{
					string buildInfo = "Release build";
					string appName = "Passenger";

					LogIt(string.Format("{0} - {1}", appName, buildInfo));
				}
				catch (Exception ex)
				{
					LogIt("Error OnCreate " + ex.Message);
				}

				// Both hooks pass the exception to SendToFlurryError.
				AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
				AndroidEnvironment.UnhandledExceptionRaiser += new EventHandler<RaiseThrowableEventArgs>(AndroidEnvironment_UnhandledExceptionRaiser);

				ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(Validator);

				AppInfo.SetupShortcut();

				// Fills the shared metrics object that LoginDevice later reads for screen height
				// and width.
				this.WindowManager.DefaultDisplay.GetMetrics(AppInfo.MyMetrics);

				Java.Lang.Thread.DefaultUncaughtExceptionHandler = new CustomExceptionHandler();

				// The timings are seconds since AppStartTime was set.
				LogIt(string.Format("OnCreate {0}", DateTime.Now.Subtract(AppStartTime).TotalSeconds));

				InitDevice();

				LogIt(string.Format("InitDevice {0}", DateTime.Now.Subtract(AppStartTime).TotalSeconds));
			}
			catch (Exception ex)
			{
				SendToFlurryError(ex, ex.Message);
				EndApp();
			}
		}

		/// <summary>
		/// The Geolocator and its handlers are created once. The geocoder and location manager are
		/// rebuilt on each call.
		/// </summary>
		public void InitServices()
		{
			if (MyGeoLocator == null)
			{
				MyGeoLocator = new Geolocator(this) { DesiredAccuracy = 50 };
				MyGeoLocator.PositionChanged += new EventHandler<PositionEventArgs>(GPS_OnPositionChanged);
				MyGeoLocator.PositionError += new EventHandler<PositionErrorEventArgs>(GPS_PositionError);
			}

			mGeoCoder = new Geocoder(this);

			mLocationManager = (LocationManager)GetSystemService(Context.LocationService);

			// Called for its side effect on mLastKnownLocation; the returned value is not used.
			GetCurrentGPSLocation();

			// Zero time and distance deliver every network update. OnLocationChanged removes the
			// listener after its first accepted fix.
			mLocationManager.RequestLocationUpdates(LocationManager.NetworkProvider, 0, 0, this);

			if (mLastKnownLocation != null)
			{
				double SavedLat = Convert.ToDouble(mLastKnownLocation.Latitude.ToString());
				double SavedLng = Convert.ToDouble(mLastKnownLocation.Longitude.ToString());

				try
				{
					Address OurAddress = mGeoCoder.GetFromLocation(SavedLat, SavedLng, 1).FirstOrDefault();

					SetCurrentGPSAddress(OurAddress);
				}
				catch (Exception)
				{
					// If the platform geocoder fails, the fix is sent through OnLocationChanged,
					// which has its own map-helper fallback.
					Android.Locations.Location AddrLocation = new Android.Locations.Location("");
					AddrLocation.Latitude = SavedLat;
					AddrLocation.Longitude = SavedLng;

					OnLocationChanged(AddrLocation);
				}
			}

			PushClient.CheckDevice(this);
			PushClient.CheckManifest(this);

			// When no registration ID exists yet, registration is started; otherwise the stored ID
			// is kept in PhoneInfo.
			string RegistrationID = PushClient.GetRegistrationId(this);

			System.Console.WriteLine("REGID={0}", RegistrationID);

			if (StringUtils.IsNullOrEmpty(RegistrationID))
			{
				PushClient.Register(this, PushHandlerBroadcastReceiver.SENDER_IDS);
			}
			else
			{
				PhoneInfo.PushMessageRegistrationID = RegistrationID;
			}
		}

		/// <summary>
		/// Builds the device identity in priority order. The SIM serial is used first, then the
		/// android_id setting, then the UUID saved in the device file, and finally a new GUID. It
		/// also decides whether a promo code is asked for, and at the end it records the app
		/// version and registers the network receiver.
		/// </summary>
		public void InitDevice()
		{
			string plain;
			TelephonyManager tele = this.GetSystemService(Context.TelephonyService) as TelephonyManager;
			string mark;
			string serial;

			PhoneInfo.DevicePhoneNo = tele.Line1Number;
			PhoneInfo.Manufacturer = Build.Manufacturer;
			PhoneInfo.Model = Build.Model.ToString();
			PhoneInfo.OSVersion = "Android " + Build.VERSION.Release;
			PhoneInfo.CarrierName = tele.NetworkOperatorName;

			serial = tele.SimSerialNumber;

			if (StringUtils.IsNullOrEmpty(serial))
			{
				serial = "";
			}

			// A string of zeros as long as the serial. For example, serial "0000" matches it and
			// is treated as absent.
			mark = new string('0', serial.Length);

			if (StringUtils.IsNullOrEmpty(serial) || serial.Contains("unknown") || serial.Equals(mark))
			{
				serial = Settings.Secure.GetString(MyApplication.ContentResolver, "android_id");

				// An android_id that contains "your" in any case is discarded.
				if ((serial ?? "").ToLower().Contains("your"))
				{
					serial = "";
				}
			}

			// No device file means a first run, so a promo code is asked for.
			if (!File.Exists(mPhoneFile))
			{
				PhoneInfo.AskForPromoCode = true;
			}
			else
			{
				plain = File.ReadAllText(mPhoneFile);

				PhoneInfo.AskForPromoCode = false;

				try
				{
					// A file that cannot be decrypted or parsed leaves CurrentFileInfo null and
					// asks again.
					CurrentFileInfo = JsonConvert.DeserializeObject<MyFileInfo>(StringUtils.Decrypt(plain));
				}
				catch (Exception)
				{
					CurrentFileInfo = null;

					PhoneInfo.AskForPromoCode = true;
				}

				if (CurrentFileInfo != null)
				{
					if (StringUtils.IsNullOrEmpty(CurrentFileInfo.UUID))
					{
						PhoneInfo.AskForPromoCode = true;
					}

					if (!StringUtils.IsNullOrEmpty(CurrentFileInfo.DevicePhoneNo))
					{
						PhoneInfo.DevicePhoneNo = CurrentFileInfo.DevicePhoneNo;
					}

					// A UUID saved earlier overrides the SIM or android_id value, so the serial
					// stays the same across runs.
					if (!StringUtils.IsNullOrEmpty(CurrentFileInfo.UUID))
					{
						serial = CurrentFileInfo.UUID;
					}
				}
			}

			if (StringUtils.IsNullOrEmpty(serial))
			{
				serial = System.Guid.NewGuid().ToString();
			}

			PhoneInfo.SerialNo = serial;

			plain = this.PackageName;
			string version = this.PackageManager.GetPackageInfo(plain, PackageInfoFlags.Activities).VersionName;

			Passenger.Utils.AppInfo.AppVersion = version;
			PhoneInfo.AppVersion = AppInfo.AppVersionAsDouble;

			RegisterReceivers();
		}

		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
		}

		/// <summary>
		/// Fills CurrentAddress in place. With no Address, the coordinates come from
		/// mLastKnownLocation, and an empty US Address is used so that the street fields come out
		/// empty.
		/// </summary>
		private void SetCurrentGPSAddress(Address addr)
		{
			string fullAddress;

			LogIt("SetCurrentGPSAddress");

			// GpsTime holds an epoch value as text here, while UpdateGpsInfo writes a formatted
			// date.
			CurrentAddress.GpsTime = DateUtils.ToEpochTime(System.DateTime.UtcNow).ToString();

			if (addr != null)
			{
				LogIt(string.Format("Current GPS {0} {1}", addr.Latitude, addr.Longitude));

				CurrentAddress.Latitude = Convert.ToDecimal(addr.Latitude.ToString());
				CurrentAddress.Longitude = Convert.ToDecimal(addr.Longitude.ToString());
			}
			else
			{
				LogIt("Failed to Find GPS Using NewApp.GPSPosition()");

				CurrentAddress.Latitude = Convert.ToDecimal(mLastKnownLocation.Latitude.ToString());
				CurrentAddress.Longitude = Convert.ToDecimal(mLastKnownLocation.Longitude.ToString());
			}

			if (mLastKnownLocation != null)
			{
				CurrentAddress.Method = mLastKnownLocation.Provider;
				CurrentAddress.Speed = mLastKnownLocation.Speed;
			}
			else
			{
				CurrentAddress.Method = "LastKnown";
			}

			if (addr == null)
			{
				addr = new Address(Java.Util.Locale.Us);
			}

			// Example: "12", "Main St", "Springfield" gives "12 Main St Springfield".
			fullAddress = string.Format("{0} {1} {2}", addr.SubThoroughfare ?? "", addr.Thoroughfare ?? "", addr.Locality ?? "").Trim();

			if (fullAddress.Equals(","))
			{
				fullAddress = "";
			}

			CurrentAddress.Street = string.Format("{0} {1}", addr.SubThoroughfare ?? "", addr.Thoroughfare ?? "").Trim();
			CurrentAddress.City = addr.Locality ?? "";
			CurrentAddress.State = addr.AdminArea ?? "";
			CurrentAddress.Country = addr.CountryCode ?? "";
			CurrentAddress.ZipCode = addr.PostalCode;

			// When no street is found, Address stays empty even if a city is known.
			CurrentAddress.Address = StringUtils.IsNullOrEmpty(CurrentAddress.Street) ? "" : fullAddress;
		}

		/// <summary>
		/// Finish alone would leave the process and its static state alive, so the process is
		/// killed too.
		/// </summary>
		public void EndApp()
		{
			Finish();
			global::Android.OS.Process.KillProcess(global::Android.OS.Process.MyPid());
		}

		/// <summary>
		/// Back is routed to the step machine instead of closing the activity.
		/// </summary>
		public override void OnBackPressed()
		{
			ProcessStep(false);
		}

		protected override void OnStart()
		{
			base.OnStart();

			Android.Webkit.CookieManager.Instance.SetAcceptCookie(true);

			// Initialize Flurry Analytics
			FlurryAgent.OnStartSession(this, "YOUR_FLURRY_API_KEY");
			FlurryAgent.SetCaptureUncaughtExceptions(true);

			try
			{
				// A failure to open the session is logged and the activity keeps starting.
				mSlideupShouldBeRequested = Garrinia.GetInstance(this).OpenSession(this);
			}
			catch (Exception ex)
			{
				LogIt("Error OnStart " + ex.Message);
			}
		}

		protected override void OnResume()
		{
			base.OnResume();

			// Cleared again in OnPause.
			AppInfo.IsAppVisible = true;

			if (!IsAppStartingUp && mWiFiReceiver == null)
			{
				RegisterReceivers();
			}

			Com.Facebook.Settings.PublishInstallAsync(this, "YOUR_FACEBOOK_APP_ID");

			// Until the account is loaded, GetAccount processes the intent once it is.
			if (MyAccount.Name != null)
			{
				ProcessIntent();
			}
		}

		protected override void OnNewIntent(Intent intent)
		{
			base.OnNewIntent(intent);

			// The activity is SingleTask: a notification tapped while it runs comes here, and
			// ProcessIntent reads it on the resume that follows.
			Intent = intent;
		}

		/// <summary>
		/// Only an extra whose body key is a single space is handled. It logs the opened link when
		/// there is one and shows the offer text. Intent is then replaced with an empty one so the
		/// next resume does not handle it again. Any exception is ignored, and in that case the
		/// Intent is kept.
		/// </summary>
		internal void ProcessIntent()
		{
			try
			{
				Bundle extras = Intent.Extras;

				System.Console.WriteLine(string.Format("Intent Null={0}", extras == null ? Intent.ToString() : extras.ToString()));

				if (extras != null && extras.GetString(GarriniaNotificationUtils.GarriniaNotificationBodyKey).Equals(" "))
				{
					string link = extras.GetString(GarriniaNotificationUtils.GarriniaNotificationOpenedSchemeKey);

					if (link != null)
					{
						Garrinia.GetInstance(this).LogPushNotificationOpened(link);
					}

					System.Console.WriteLine(string.Format("Extra={0} Link={1}", link, extras));

					DisplayAlertMessage(string.Format("{0} would like to offer you a ride!", MyAccount.Name), extras.GetString(GarriniaNotificationUtils.GarriniaNotificationOpenedFallbackDefaultApp));
				}

				System.Console.WriteLine("Do Nothing");

				Intent = new Intent();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// These call the lifecycle overrides directly, so their visibility and receiver
		/// bookkeeping runs without an actual lifecycle change.
		/// </summary>
		public void DoOnResume()
		{
			this.OnResume();
		}

		public void DoOnPause()
		{
			this.OnPause();
		}

		protected override void OnPause()
		{
			base.OnPause();

			AppInfo.IsAppVisible = false;
		}

		protected override void OnStop()
		{
			base.OnStop();

			try
			{
				// An unregister failure is ignored.
				if (mWiFiReceiver != null)
				{
					this.UnregisterReceiver(mWiFiReceiver);
					mWiFiReceiver = null;
				}
			}
			catch (Exception)
			{
			}

			FlurryAgent.OnEndSession(this);

			try
			{
				Garrinia.GetInstance(this).CloseSession(this);
			}
			catch (Exception ex)
			{
				LogIt("Error OnStop " + ex.Message);
			}
		}

		/// <summary>
		/// For ID 0 it builds a horizontal progress dialog that cannot be cancelled. It is stored
		/// in MyProgressDlg so HidePleaseWait can dismiss it.
		/// </summary>
		protected override Dialog OnCreateDialog(int id)
		{
			switch (id)
			{
				case DIALOG_DOWNLOAD_PROGRESS:
					MyProgressDlg = new ProgressDialog(this);
					MyProgressDlg.SetMessage("Loading.......");
					MyProgressDlg.SetProgressStyle(ProgressDialogStyle.Horizontal);
					MyProgressDlg.SetCancelable(false);
					MyProgressDlg.Show();

					return MyProgressDlg;
				default:
					return base.OnCreateDialog(id);
			}
		}

		/// <summary>
		/// Opens the APK download address with a view intent, leaving the download and install to
		/// whichever app handles it. The secure-setting read does not affect what follows.
		/// </summary>
		public void DoAutoUpdate()
		{
			Settings.Secure.GetInt(this.ContentResolver, Android.Provider.Settings.Secure.InstallNonMarketApps, 0);
			string web = "https://www.rideapp.example/phone/MobilePassengerApp.apk";
			Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(web));

			this.StartActivity(intent);
		}

		/// <summary>
		/// When a promo code is needed, the account is fetched with true. Otherwise device login
		/// runs with no promo code.
		/// </summary>
		internal async void InitApp()
		{
			if (PhoneInfo.AskForPromoCode)
			{
				MyAccount.GetAccount(true);
			}
			else
			{
				LoginDevice("");
			}
		}

		/// <summary>
		/// Runs once. It adds a second raiser handler alongside the one from OnCreate and reports
		/// the device ID when it is above 0, otherwise the phone number.
		/// </summary>
		private static void SetUpUnhandledExceptionLogging()
		{
			if (mExceptionSetUp)
			{
				return;
			}

			mExceptionSetUp = true;

			AndroidEnvironment.UnhandledExceptionRaiser += (sender, args) =>
			{
				string info = PhoneInfo.DevicePhoneNo;

				if (Passenger.Utils.AppInfo.MyDevice != null)
				{
					if (Passenger.Utils.AppInfo.MyDevice.DeviceID > 0)
					{
						info = Passenger.Utils.AppInfo.MyDevice.DeviceID.ToString();
					}
				}

				FlurryAgent.OnError(info, args.Exception.StackTrace, args.Exception.Message);
			};
		}

		private void AndroidEnvironment_UnhandledExceptionRaiser(object sender, RaiseThrowableEventArgs e)
		{
			SendToFlurryError(e.Exception, e.Exception.Message);
		}

		/// <summary>
		/// Tags the report with CustomerDeviceID, or the literal "PhoneNo" when the ID is 0 or
		/// empty. BugSense receives PassengerID and the message as extra data, and Flurry receives
		/// the message followed by the stack trace.
		/// </summary>
		public static void SendToFlurryError(System.Exception pException, string pErrorMessage)
		{
			string info = "";

			if (MyProfile != null)
			{
				info = MyProfile.CustomerDeviceID.ToString();
			}

			if (StringUtils.IsNullOrEmpty(info) || info.Equals("0"))
			{
				info = "PhoneNo";
			}

			if (MyProfile.PassengerID > 0)
			{
				BugSenseHandler.Instance.AddCrashExtraData(new CrashExtraData("PassengerID", MyProfile.PassengerID.ToString()));
			}

			if (!StringUtils.IsNullOrEmpty(pErrorMessage))
			{
				BugSenseHandler.Instance.AddCrashExtraData(new CrashExtraData("ErrorMessage", pErrorMessage));
			}

			BugSenseHandler.Instance.SendException(pException, null);

			FlurryAgent.OnError(info, String.Format("{0}\r\n\r\n{1}\r\n\r\n", pErrorMessage, pException.StackTrace), info);
		}

		/// <summary>
		/// The unhandled object is wrapped as a new Exception with its text, and the sender's text
		/// is used as the message.
		/// </summary>
		private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			SendToFlurryError(new Exception(e.ExceptionObject.ToString()), sender.ToString());
		}

		/// <summary>
		/// Copies the collected PhoneInfo and screen metrics into a DeviceLogin. It stores any
		/// promo code as VIPCode and saves the device file before logging in, so the serial is kept
		/// even if the login fails.
		/// </summary>
		public void LoginDevice(string pPromoCode)
		{
			MyAccount.GetAccount(false);

			var login = new DeviceLogin();

			login.AppVersion = PhoneInfo.AppVersion.ToString();
			login.CarrierName = PhoneInfo.CarrierName;
			login.Phone = PhoneInfo.DevicePhoneNo;
			login.PassengerCell = PhoneInfo.PassengerCell;
			login.Manufacturer = PhoneInfo.Manufacturer;
			login.Model = PhoneInfo.Model;
			login.OSVersion = PhoneInfo.OSVersion;
			login.ScreenHeight = AppInfo.MyMetrics.HeightPixels;
			login.ScreenWidth = AppInfo.MyMetrics.WidthPixels;
			login.SerialNo = PhoneInfo.SerialNo;
			login.Promo = pPromoCode;
			login.PushMessageRegistrationID = PhoneInfo.PushMessageRegistrationID;
			login.EMail = PhoneInfo.EMail;

			// The push ID is forwarded to Garrinia only when one exists.
			if (!StringUtils.IsNullOrEmpty(login.PushMessageRegistrationID))
			{
				Garrinia.GetInstance(this).RegisterGarriniaGcmMessages(PhoneInfo.PushMessageRegistrationID);
			}

			SetUpUnhandledExceptionLogging();

			if (!StringUtils.IsNullOrEmpty(pPromoCode))
			{
				// An unreadable device file leaves no file info yet.
				if (CurrentFileInfo == null)
				{
					CurrentFileInfo = new MyFileInfo();
				}

				CurrentFileInfo.VIPCode = pPromoCode;
			}

			SaveFileInfoToDevice();

			LogIt("InitApp " + (DateTime.Now - this.AppStartTime).TotalSeconds);

			login.DoLogin();
		}

		/// <summary>
		/// UUID is set to SerialNo, so the next InitDevice reuses the same serial and no longer
		/// asks for a promo code. Cell and email overwrite saved values only when they are
		/// non-empty. Any failure is ignored.
		/// </summary>
		internal static void SaveFileInfoToDevice()
		{
			try
			{
				if (CurrentFileInfo == null)
				{
					CurrentFileInfo = new MyFileInfo();
				}

				CurrentFileInfo.UUID = PhoneInfo.SerialNo;
				CurrentFileInfo.DevicePhoneNo = PhoneInfo.DevicePhoneNo;

				if (!StringUtils.IsNullOrEmpty(PhoneInfo.PassengerCell))
				{
					CurrentFileInfo.PassengerCell = PhoneInfo.PassengerCell;
				}

				if (!StringUtils.IsNullOrEmpty(PhoneInfo.EMail))
				{
					CurrentFileInfo.EMail = PhoneInfo.EMail;
				}

				string path = Path.GetDirectoryName(mPhoneFile);

				if (!Directory.Exists(path))
				{
					Directory.CreateDirectory(path);
				}

				string plain = JsonConvert.SerializeObject(CurrentFileInfo);

				plain = StringUtils.Encrypt(plain);

				File.WriteAllText(mPhoneFile, plain);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// A clone is saved so that clearing ReservationList does not affect the live profile. The
		/// stamped TestMode lets LoadProfile reject a profile saved in the other mode.
		/// </summary>
		internal static void SaveProfile()
		{
			try
			{
				MyProfile.TestMode = Application.GetTestMode();
				RidePassenger profile = ObjectCopier.Clone(Application.MyProfile);

				profile.ReservationList = null;

				string plain = JsonConvert.SerializeObject(profile);

				plain = StringUtils.Encrypt(plain);

				File.WriteAllText(mProfileFile, plain);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// MyProfile is reset only when the delete call does not throw.
		/// </summary>
		internal static bool DeleteProfile()
		{
			bool deleted = false;

			try
			{
				File.Delete(mProfileFile);
				deleted = true;

				MyProfile = new RidePassenger();
			}
			catch (Exception)
			{
			}

			return deleted;
		}

		/// <summary>
		/// A missing file leaves MyProfile unchanged. The loaded profile is kept only if its test
		/// mode matches and its device ID matches, or the current device ID is 0. Example: saved 7
		/// and current 9 gives a fresh profile. A null MyDevice throws inside the try, which also
		/// gives a fresh profile.
		/// </summary>
		internal static void LoadProfile()
		{
			string plain;

			if (File.Exists(mProfileFile))
			{
				plain = File.ReadAllText(mProfileFile);

				try
				{
					var val = AppInfo.MyDevice;

					Application.MyProfile = JsonConvert.DeserializeObject<RidePassenger>(StringUtils.Decrypt(plain));

					if (MyProfile.TestMode == GetTestMode())
					{
						if (MyProfile.CustomerDeviceID == val.DeviceID || val.DeviceID == 0)
						{
						}
						else
						{
							MyProfile = new RidePassenger();
						}
					}
					else
					{
						MyProfile = new RidePassenger();
					}
				}
				catch (Exception)
				{
					MyProfile = new RidePassenger();
				}
			}
		}

		/// <summary>
		/// The view takes focus before the forced show and toggle, so the keyboard attaches to it.
		/// </summary>
		public static void ShowKeyboard(View pView)
		{
			pView.RequestFocus();

			InputMethodManager imm = MyApplication.GetSystemService(Context.InputMethodService) as InputMethodManager;
			imm.ShowSoftInput(pView, ShowFlags.Forced);
			imm.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.ImplicitOnly);
		}

		public static void HideKeyboard(View pView)
		{
			InputMethodManager imm = MyApplication.GetSystemService(Context.InputMethodService) as InputMethodManager;
			imm.HideSoftInputFromWindow(pView.WindowToken, HideSoftInputFlags.None);
		}

		/// <summary>
		/// Only one please-wait dialog at a time. A call while one is showing does nothing and
		/// keeps the old text.
		/// </summary>
		public static void ShowPleaseWait()
		{
			if (MyProgressDlg == null)
			{
				MyProgressDlg = Android.App.ProgressDialog.Show(MyApplication, "Submitting Request...", "Please wait...", false);

				MyProgressDlg.Show();
			}
		}

		public static void ShowPleaseWait(string pTitle, string pMessage)
		{
			if (MyProgressDlg == null)
			{
				MyProgressDlg = Android.App.ProgressDialog.Show(MyApplication, pTitle, pMessage, false);

				MyProgressDlg.Show();
			}
		}

		public static void HidePleaseWait()
		{
			if (MyProgressDlg != null)
			{
				MyProgressDlg.Dismiss();
				MyProgressDlg = null;
			}
		}

		public void ShowMessageDialog(int pLayoutResourceID)
		{
			ShowMessageDialog(pLayoutResourceID, false);
		}

		/// <summary>
		/// While a dialog is showing, further calls are ignored. The slot frees on
		/// RemoveDisplayDialog or on cancel.
		/// </summary>
		public void ShowMessageDialog(int pLayoutResourceID, bool pCancelable)
		{
			if (mDisplayDialog == null)
			{
				mDisplayDialog = new Dialog(MyApplication, Resource.Style.Theme_Dialog);

				mDisplayDialog.SetContentView(pLayoutResourceID);

				mDisplayDialog.SetCancelable(pCancelable);

				// A dialog closed with back is gone too, so the next one can show.
				mDisplayDialog.CancelEvent += (sender, args) => mDisplayDialog = null;

				mDisplayDialog.Show();
			}
		}

		public void RemoveDisplayDialog()
		{
			if (mDisplayDialog != null)
			{
				mDisplayDialog.Dismiss();
				mDisplayDialog = null;
			}
		}

		public void OnLocationChanged(GPSInfo location)
		{
			// Wraps the fix as a Location with an empty provider name, so both sources share one
			// path.
			OnLocationChanged(new Android.Locations.Location("") { Latitude = (double)location.Latitude, Longitude = (double)location.Longitude });
		}

		/// <summary>
		/// Null, (0,0) and overlapping fixes are ignored. Removing the updates makes the
		/// LocationManager listener one-shot until InitServices requests updates again.
		/// </summary>
		async public void OnLocationChanged(Android.Locations.Location location)
		{
			if (location != null && (location.Latitude != 0 || location.Longitude != 0) && !Application.mLocationProcessing)
			{
				Application.mLocationProcessing = true;

				if (mLocationManager != null)
				{
					mLocationManager.RemoveUpdates(this);
				}

				decimal SavedLat = Convert.ToDecimal(location.Latitude.ToString());
				decimal SavedLng = Convert.ToDecimal(location.Longitude.ToString());

				Address OurAddress = null;

				try
				{
					// Values of a million or more are taken as microdegrees; for example, 40712776
					// becomes 40.712776.
					if (Math.Abs(SavedLat) >= 1000000)
					{
						SavedLat = SavedLat / 1000000;
					}

					if (Math.Abs(SavedLng) > 1000000)
					{
						SavedLng = SavedLng / 1000000;
					}

					// Up to five results are requested, and only the first is used.
					IList<Address> addresses = mGeoCoder.GetFromLocation((double)SavedLat, (double)SavedLng, 5);

					if (addresses != null)
					{
						OurAddress = addresses.FirstOrDefault();
					}

					// No address for the fix: the fix itself is kept, with no street.
					if (OurAddress == null)
					{
						OurAddress = new Address(Java.Util.Locale.Us);
						OurAddress.Latitude = (double)SavedLat;
						OurAddress.Longitude = (double)SavedLng;
					}

					SetCurrentGPSAddress(OurAddress);
				}
				catch (Java.Lang.Exception Ex)
				{
					// If the platform geocoder throws a Java exception, this falls back to the map
					// helper's reverse geocode. Street and city are copied only when a lookup with a
					// city came back.
					ReverseGeoCodeDetail addr = LanvoDex.GPS.MapHelper.ReverseGeoCode(SavedLat, SavedLng);

					OurAddress = new Address(Java.Util.Locale.Us);
					OurAddress.Latitude = (double)SavedLat;
					OurAddress.Longitude = (double)SavedLng;

					if (addr != null && addr.City != null)
					{
						OurAddress.SubThoroughfare = addr.Street;
						OurAddress.Locality = addr.City;
					}

					SetCurrentGPSAddress(OurAddress);

					Android.Util.Log.Debug("VALVIVELTaxi", "VALVIVELTaxi Geocode " + Ex.Message);

					Passenger.Application.SendToFlurryError(Ex, Ex.Message);
				}
				catch (System.IO.IOException Ex)
				{
					Android.Util.Log.Debug("VALVIVELTaxi", "VALVIVELTaxi Geocode " + Ex.Message);

					Passenger.Application.SendToFlurryError(Ex, Ex.Message);
				}
				catch (System.Exception Ex)
				{
					Android.Util.Log.Debug("VALVIVELTaxi", Ex.Message);

					Passenger.Application.SendToFlurryError(Ex, "VALVIVELTaxi Geocode " + Ex.Message);
				}

				// Reset after every branch so the next fix can be processed.
				Passenger.Application.mLocationProcessing = false;
			}
		}

		public void OnProviderDisabled(string provider)
		{
		}

		public void OnProviderEnabled(string provider)
		{
		}

		public void OnStatusChanged(string provider, Android.Locations.Availability status, Android.OS.Bundle extras)
		{
		}

		private static Controls.MyMapView mMap;

		/// <summary>
		/// Created on first use, which needs MyApplication to be set.
		/// </summary>
		public static Controls.MyMapView Map
		{
			get
			{
				if (mMap == null)
				{
					mMap = new Controls.MyMapView(MyApplication, "YOUR_GOOGLE_MAPS_API_KEY");
				}

				return mMap;
			}
		}

		private void GPS_PositionError(object sender, PositionErrorEventArgs e)
		{
		}

		/// <summary>
		/// Only latitude and longitude are passed on, into the one-shot geocode path.
		/// </summary>
		private void GPS_OnPositionChanged(object sender, PositionEventArgs e)
		{
			GPSInfo gps;

			gps = new GPSInfo();

			gps.Latitude = (decimal)e.Position.Latitude;
			gps.Longitude = (decimal)e.Position.Longitude;

			OnLocationChanged(gps);
		}

		/// <summary>
		/// Reuses the Ok handler to dismiss the alert and free its slot.
		/// </summary>
		public static void HideAlertDialog()
		{
			if (mAlertDialog != null)
			{
				CancelOkClicked(null, null);
			}
		}

		private static AlertDialog mAlertDialog;
		public string AlertPromptResult = "";

		/// <summary>
		/// Only one alert at a time: a call while one is showing drops its message. The message is
		/// parsed as HTML, and its links become clickable once the movement method is set after
		/// Show, when the message view exists.
		/// </summary>
		public static void DisplayAlertMessage(string pTitle, string pMsg)
		{
			if (mAlertDialog == null)
			{
				mAlertDialog = new Android.App.AlertDialog.Builder(MyApplication).Create();

				mAlertDialog.SetIcon(16842845);

				mAlertDialog.SetTitle(pTitle);

				mAlertDialog.SetMessage(Android.Text.Html.FromHtml(pMsg));

				mAlertDialog.SetButton((int)DialogButtonType.Negative, "Ok", CancelOkClicked);

				// An alert closed with back or by a tap outside is gone too, so the next one can
				// show.
				mAlertDialog.CancelEvent += (sender, args) => mAlertDialog = null;

				mAlertDialog.Show();

				var textView = (TextView)mAlertDialog.FindViewById(Android.Resource.Id.Message);
				textView.MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;
			}
		}

		static void CancelOkClicked(object sender, DialogClickEventArgs e)
		{
			mAlertDialog.Dismiss();
			mAlertDialog = null;
		}

		/// <summary>
		/// Single-button alert that runs the callback on Ok.
		/// </summary>
		public void ShowAlert(String pTitle, String pMessage, Action pPositiveCallback)
		{
			new Android.App.AlertDialog.Builder(MyApplication)
			.SetTitle(pTitle)
			.SetMessage(pMessage)
			.SetPositiveButton("Ok", (send, args) =>
			{
				pPositiveCallback();
			}).Show();
		}

		public void AlertPrompt(String pTitle, String pMessage, EventHandler<DialogClickEventArgs> pPositiveCallback)
		{
			AlertPrompt(pTitle, pMessage, false, pPositiveCallback);
		}

		/// <summary>
		/// The entered text is placed in AlertPromptResult before the callback runs, and it is
		/// reset to empty at the start. Input is masked as a password unless numeric. The Ok label
		/// sits on the negative button and Cancel on the positive one.
		/// </summary>
		public void AlertPrompt(String pTitle, String pMessage, Boolean pNumericKeyboard, EventHandler<DialogClickEventArgs> pPositiveCallback)
		{
			Android.App.AlertDialog.Builder alert;
			EditText input;

			AlertPromptResult = "";

			alert = new Android.App.AlertDialog.Builder(this);

			alert.SetTitle(pTitle);

			alert.SetMessage(pMessage);

			input = new EditText(this);

			if (pNumericKeyboard)
			{
				input.InputType = Android.Text.InputTypes.ClassNumber;
			}
			else
			{
				input.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;
			}

			alert.SetView(input);

			ShowKeyboard(input);

			alert.SetNegativeButton("Ok", (send, args) =>
			{
				HideKeyboard(input);

				AlertPromptResult = input.Text;

				pPositiveCallback(send, args);
			});

			alert.SetPositiveButton("Cancel", (send, args) =>
			{
				HideKeyboard(input);
			});

			alert.Show();
		}

		public void ShowAlert(string pTitle, string pMessage, Action pOkCallback, Action pCancelCallback)
		{
			ShowAlert(pTitle, pMessage, pOkCallback, pCancelCallback, "yes sir!", "no way");
		}

		/// <summary>
		/// The OK text goes on the negative button and the cancel text on the positive one.
		/// </summary>
		public void ShowAlert(string pTitle, string pMessage, Action pOkCallback, Action pCancelCallback, string pOkText, string pCancelledText)
		{
			new Android.App.AlertDialog.Builder(MyApplication)
			.SetTitle(pTitle)
			.SetMessage(pMessage)
			.SetNegativeButton(pOkText, (send, args) =>
			{
				pOkCallback();
			})
			.SetPositiveButton(pCancelledText, (send, args) =>
			{
				pCancelCallback();
			}).Show();

		}

		public const string CardLabel = "My Card";
		public const string ContactUsLabel = "Contact Us";
		public const string PricingInfoLabel = "Pricing Info";
		public const string TourMyAppLabel = "Tour My App";
		public const string FindDriversLabel = "Find Drivers";
		public const string ReferDriverLabel = "Refer a Driver";

		/// <summary>
		/// Static and hides the inherited GetString. It needs MyApplication to be set.
		/// </summary>
		public static new string GetString(int pResID)
		{
			return MyApplication.Resources.GetString(pResID);
		}

		// Looks the string up by its resource name, e.g. "Success".
		public static string GetStringByName(string pName)
		{
			// The name must match a generated Resource.String field. An unknown name makes
			// GetField return null, and the call then throws.
			return GetString((int)typeof(Resource.String).GetField(pName).GetValue(null));
		}

		public static void SetAppTitle(ImageView imgLogo, TextView lblTitle)
		{
			// Only reads IsFleetApp, which can set the account to ST001 as a side effect. The
			// image and label are not touched.
			var val = Application.IsFleetApp;
		}
	}
}
