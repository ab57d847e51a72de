/*
 * Holds the passenger app's shared static state and helpers: endpoint and key constants, a step
 * tracker for the passenger flow, screen-size helpers over one shared DisplayMetrics, and builders
 * for calls to the ride server. Service URLs are built from a base template chosen by test mode
 * and carrier name. They are then passed either to one reused RestClient or to an HttpWebRequest
 * that posts JSON. CurrentStep, PreviousStep, NextStep and ForceReturnToStep form one shared
 * state, so step changes made through the property and through the methods that write the backing
 * field directly affect each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using RestSharp;
using Android.Util;
using TalraTix;
using Application = Passenger.Application;
using LanvoDex.GPS;
using Android.Text;
using Passenger.Enums;
using System.Net;
using System.IO;
using LanvoDex;
using Com.Flurry.Android;

namespace Passenger.Utils
{
	public class AppInfo
	{
		public const string H2O = "H2O";

		public const string REST_RIDE_URL = "http://app-host.example/TalraTix/Services/{0}Service.svc";
		public const string REST_RIDE_URL_TEST = "http://app-host.example/TalraTixTest/Services/{0}Service.svc";

		public const string GOOGLE_API_KEY = "YOUR_GOOGLE_API_KEY";

		public const string BING_API_KEY = "YOUR_BING_API_KEY";

		public const string FACEBOOK_KEY = "YOUR_FACEBOOK_APP_ID";

		public const string GOOGLE_CONVERSION_ID = "YOUR_GOOGLE_CONVERSION_ID";
		public const string GOOGLE_CONVERSION_LABEL = "YOUR_GOOGLE_CONVERSION_LABEL";    

		public const string PRIVACY_URL = "http://app-host.example/PrivacyPolicy.html";
		public const string TERMS_URL = "http://app-host.example/TermsAndConditions.html";

		public const string PROGRESS_APP_STARTUP = "http://app-host.example/Images/startUpRed1.htm";
		public const string PROGRESS_FINDING_DRIVERS = "http://app-host.example/Images/Loading.htm";
		public const string DEMO_PHONE_NO = "9985551212";

		public const int PASSENGER_WAIT_TIME = 90;  //90 Seconds


		public static double ServerTimeOffset = 0;

		public static TalraTix.DeviceLoginResult MyDevice = new TalraTix.DeviceLoginResult();

		public static string AppVersion = "1.9.63";
		public static PassengerStep	PreviousStep;
		public static PassengerStep	NextStep = PassengerStep.NoAction;
		private static PassengerStep _CurrentStep = PassengerStep.AppStartUp;
		public static PassengerStep ForceReturnToStep = PassengerStep.NoAction;

		public static bool IsAppVisible = false;

		/// <summary>
		/// Each assignment leaves PreviousStep equal to the step being replaced; the guard only
		/// skips a write that would not change it. Example: with previous A and current B, setting
		/// C gives previous B and current C.
		/// </summary>
		public static PassengerStep	CurrentStep
		{
			get
			{ return _CurrentStep; }
			set
			{
				if (PreviousStep != _CurrentStep) 
				{
					PreviousStep = _CurrentStep; 
				}

				_CurrentStep = value;
			}
		}

		/// <summary>
		/// Moves the queued NextStep in and resets the queue to NoAction. It writes the backing
		/// field directly, so PreviousStep is not updated by this move.
		/// </summary>
		public static void SetCurrentStepFromNextStep()
		{
			_CurrentStep = NextStep;
			NextStep = PassengerStep.NoAction;
		}

		/// <summary>
		/// Goes back to PreviousStep unless the current and previous steps are already the same and
		/// a forced target is set. In that case it jumps to ForceReturnToStep and clears it, so a
		/// forced target is used once. PreviousStep itself is left unchanged.
		/// </summary>
		internal static void ReturnToPreviousStep()
		{
			if (CurrentStep != PreviousStep || ForceReturnToStep == PassengerStep.NoAction)
			{
				_CurrentStep = PreviousStep;
				return;
			}

			_CurrentStep = ForceReturnToStep;
			ForceReturnToStep = PassengerStep.NoAction;
		}

		//returns version number as double
		public static double AppVersionAsDouble
		{
			get
			{
				// Keeps only the first two dot-separated parts and joins them with no separator:
				// "1.9.63" becomes "1","9", then "19", returned as 19.0. A two-digit minor part
				// such as "1.10" gives 110.
				List<string> c = AppVersion.Split ('.').ToList ();
				while (c.Count > 2) 
					c.RemoveAt (c.Count - 1);

				return Convert.ToDouble(string.Join ("", c.ToArray ()));
			}
		}


		/// <summary>
		/// One client shared by every caller of TeldaTiaWebService; each call overwrites its
		/// BaseUrl and timeout.
		/// </summary>
		private static RestClient client = new RestClient();



		//calls the ride server to get the current server time
		public static double GetServerTime()
		{
			RestClient c = TeldaTiaWebService("DateTime", "GetOffset");

			RestRequest request = new RestRequest();
			request.Method = Method.GET;
			request.Timeout = 10000;

			IRestResponse response =  c.Execute(request);

			return Convert.ToDouble(response.Content);
		}


		public static RestClient TeldaTiaWebService(string pService, string pRequestName)
		{
			// Returns the shared client rather than a new one, so the URL set here stays in force
			// until the next call replaces it.
			client.BaseUrl = new Uri(TeldaTiaWebServiceURL(pService, pRequestName));
			client.Timeout = 10000;

			return client;
		}

		public static string TeldaTiaWebServiceURL(string pService)
		{
			string s = REST_RIDE_URL;

			if (Application.GetTestMode())
			{ 	s = REST_RIDE_URL_TEST;
			}

			// An empty carrier name, or one particular carrier name matched ignoring case,
			// lowercases the whole template and inserts an extra test path segment after the host.
			// The lowercasing also turns "{0}Service" into "{0}service".
			if (StringUtils.IsNullOrEmpty(PhoneInfo.CarrierName) || PhoneInfo.CarrierName.Equals ("vodafone", StringComparison.CurrentCultureIgnoreCase))
				s = s.ToLower().Replace (".example", ".example/test");

			// string.Format fills the {0} placeholder of the template returned by
			// MapHelper.WebHost with the service name.
			return string.Format (MapHelper.WebHost(s), pService);
		}

		public static string TeldaTiaWebServiceURL(string pService, string pRequestName)
		{
			string c = TeldaTiaWebServiceURL(pService);
			// Appends the request name as the last path segment: service "DateTime" with request
			// "GetOffset" ends in "DateTimeService.svc/GetOffset" on the live template.
			c = c + "/" + pRequestName;
			return c;
		}

		#region Rate Ride

		/// <summary>
		/// Logs "RateThumbsUp" or "RateThumbsDown" and clears the profile's coupon list. It then
		/// records the rating and note on the current reservation and hands off to
		/// MyProfile.RateReservation. This method shows the please-wait indicator but does not hide
		/// it.
		/// </summary>
		public static void RateRide(bool pLike, string pNote)
		{
			Application.ShowPleaseWait();

			Application.LogEvent(string.Format("Rate{0}", pLike ? "ThumbsUp" : "ThumbsDown" ));

			Application.MyProfile.PassengerCoupons = new List<TalraTix.RideCoupon>();
			Application.CurrentReservation.ThumbsUp = pLike;
			Application.CurrentReservation.FeedBack = pNote;

			Application.MyProfile.RateReservation();
		}
		#endregion //Rate Ride

		#region Utilities

		public static void UpdateDriverTime()
		{
			// The passenger coordinate is read before the null checks, so CurrentAddress must
			// already be set even when there are no drivers.
			Coordinate c = new Coordinate(Application.CurrentAddress.Latitude, Application.CurrentAddress.Longitude);
			List<Coordinate> d = new List<Coordinate>();
			if (Application.CurrentDrivers == null)
				return;

			if(Application.CurrentDrivers.LocalDrivers == null)
				return;

			foreach (TalraTix.RideDriver i in Application.CurrentDrivers.LocalDrivers)
			{
				d.Add(new Coordinate(i.GPS.Latitude, i.GPS.Longitude));
			}

			// Driving distances are written back by index, so the result list is taken to be in
			// driver order and no longer than the driver list.
			List<DrivingDistance> l = MapHelper.DrivingDistance(c, d);

			for(int n =0; n< l.Count; n++)
			{
				// The "n0" format rounds to a whole number with group separators, so a numeric
				// travel time of 12.6 shows as "13".
				Application.CurrentDrivers.LocalDrivers[n].MinsAway = l[n].TravelTime.ToString("n0");
			}			
		}

		internal static string FormatTemplate(string pValue)
		{
			string t = "";

			if (!StringUtils.IsNullOrEmpty(pValue))
				t = t.Replace("[VALUE]", pValue);

			StringBuilder b = new StringBuilder(t);
			string r = string.Format("", "", "");
			b.AppendFormat("", r);
			r = b.ToString();

			return r;
		}

		#endregion

		public static float ScreenDensity
		{
			get
			{
				// Uses one less than the platform density, never below 1: density 3.0 gives 2,
				// while 1.5 and 2.0 both give 1.
				float r = MyMetrics.Density - 1;
				if (r < 1)
				{
					r = 1;
				}
				return r;
			}
		}

		public static int ScaledHeight(int pHeight)
		{
			// Scales by ScreenDensity and truncates: 100 at density 3.0 gives 200.
			return (int)(pHeight * ScreenDensity);
		}

		/// <summary>
		/// Thresholds are on raw pixel height, so a tiny screen (at most 320) is also small (at
		/// most 480). Heights from 481 to 600 match none of the three checks.
		/// </summary>
		public static bool IsSmallScreen()
		{
			return MyMetrics.HeightPixels <= 480;
		}

		public static bool IsTinyScreen()
		{
			return MyMetrics.HeightPixels <= 320;
		}

		public static bool IsLargeScreen()
		{
			return MyMetrics.HeightPixels > 600;
		}

		//use this setting to scale with dpToPx() functions .. this number does not help when using dip
		public static int ScreenHeight			{ get { return MyMetrics.HeightPixels;} }
		public static int ScreenWidth			{ get { return MyMetrics.WidthPixels; }	}

		/// <summary>
		/// Shared by every screen helper, so their results follow whatever values this instance
		/// holds at the time of the call.
		/// </summary>
		public static DisplayMetrics MyMetrics = new DisplayMetrics();


		//these objects are used for device scaling
		public int dpToPx(int dp)
		{
			// Unlike the static helpers, this is an instance method, and it multiplies by the full
			// density before rounding: 10 dp at density 1.5 gives 15 px.
			float density = MyMetrics.Density;
			return Convert.ToInt32(Math.Round((float)dp * density));
		}


		//this function matches up the Application.MyDevice.DeviceID and Application.MyAccount.Name
		public static void SetFlurryUserID()
		{
            try
            {
                // The device ID goes to Flurry and becomes the BugSense user identifier. When a
                // profile exists, the passenger ID is added as crash extra data and set as the
                // Garrinia user along with the email. Any exception is swallowed, so a failure
                // part-way silently skips the steps after it.
                if (MyDevice != null)
                {
                    FlurryAgent.SetUserId(MyDevice.DeviceID.ToString());

                    BugSense.Xamarin.BugSenseHandler.Instance.UserIdentifier = MyDevice.DeviceID.ToString();

                    if (Application.MyProfile != null)
                    {
                        BugSense.Xamarin.BugSenseHandler.Instance.CrashExtraData.Add(new BugSense.Core.Model.CrashExtraData("passengerid", Application.MyProfile.PassengerID.ToString()));

                        Com.Garrinia.Garrinia.GetInstance(Application.MyApplication).ChangeUser(Application.MyProfile.PassengerID.ToString());
                        Com.Garrinia.Garrinia.GetInstance(Application.MyApplication).CurrentUser.SetEmail(Application.MyProfile.Email);
                    }

                    // Fleet builds record the account name as the passenger type attribute; other
                    // builds record only an OS attribute.
                    if (Application.IsFleetApp)
                        Com.Garrinia.Garrinia.GetInstance(Application.MyApplication).CurrentUser.SetCustomUserAttribute("passengertype", Application.MyAccount.Name);
                    else
                        Com.Garrinia.Garrinia.GetInstance(Application.MyApplication).CurrentUser.SetCustomUserAttribute("osVersion", "Android");
                }
            }
            catch (Exception)
            {

            }
		}

		//set up a shortcut to the drive app... if it hasnt been done before
		private static bool ShortCutCreated
		{
			get
			{
				try
				{
					// The preferences file name includes the account number, so the flag is kept
					// per account. Any read error counts as not created.
					ISharedPreferences h = Application.MyApplication.GetSharedPreferences (String.Format("DriverCall{0}", Application.AccountNo), FileCreationMode.Private );
					return h.GetBoolean ("ShortCutCreated", false);
				}
				catch(Exception) {}

				return false;
			}

			set
			{
				try
				{
					ISharedPreferences h = Application.MyApplication.GetSharedPreferences (String.Format("DriverCall{0}", Application.AccountNo), FileCreationMode.Private );
					ISharedPreferencesEditor e = h.Edit ();

					e.PutBoolean ("ShortCutCreated", value);
					e.Commit ();
				}
				catch(Exception) {}
			}
		}


		//when the passenger app is loaded... this is the first time it is installed (actually the only time?)
		public static void SetupShortcut()
		{
			// Returns at once once the flag is set, so after one successful broadcast the shortcut
			// is not requested again for this account.
			if (ShortCutCreated)
			{
				return;
			}

			try
			{
				Intent i = new Intent ("com.android.launcher.action.INSTALL_SHORTCUT");

				// Fleet builds label the shortcut with the account name; other builds pass an
				// empty label.
				if (Application.IsFleetApp) 
					i.PutExtra (Android.Content.Intent.ExtraShortcutName, Application.MyAccount.Name);
				else
					i.PutExtra (Android.Content.Intent.ExtraShortcutName, "");

				i.PutExtra ("duplicate", false);

				// The shortcut launches a main-action intent aimed at this package and the
				// application's LocalClassName.
				Android.Content.ComponentName c = new Android.Content.ComponentName (Application.MyApplication.PackageName, Application.MyApplication.LocalClassName);

                Intent a = new Intent(Android.Content.Intent.ActionMain);
                i.PutExtra(Android.Content.Intent.ExtraShortcutIntent, (Android.OS.IParcelable) a.SetComponent (c));

				Android.Content.Intent.ShortcutIconResource f = Android.Content.Intent.ShortcutIconResource.FromContext (Application.MyApplication, Resource.Drawable.SmallDriverIcon);
				i.PutExtra (Android.Content.Intent.ExtraShortcutIconResource, f);

				Application.MyApplication.SendBroadcast (i);
				// The flag is set only after the broadcast call returns, so an exception before
				// this point leaves it false and the next call tries again.
				ShortCutCreated = true;
			}
			catch{}
		}

		#region pictures

		// usoing resources Drawable
		public static int GetDefaultPictureResourceID(TalraTix.RideDriver pDriver)
		{
			// Creates an empty picture on the driver when none exists, so the object passed in is
			// changed. The fleet image is chosen only when the picture URL is empty and the driver
			// is a fleet driver. Every other case, including a driver with a URL, returns the
			// default image.
			int rv = Resource.Drawable.DefaultProfilePicBig;

			if (pDriver.Picture == null) 
			{
				pDriver.Picture = new TalraTix.RideImage (); 
			}

			if (StringUtils.IsNullOrEmpty(pDriver.Picture.PictureURL)) 
			{
				if (pDriver.IsFleet) 
				{ 
                    rv = Resource.Drawable.FleetProfilePicBig;
				}
				else
				{
                    rv = Resource.Drawable.DefaultProfilePicBig;
				}
			}

			return rv;
		}

		// card type as the server names it (Visa, MasterCard, AmericanExpress, Discover), or ADD for the add-card row
		public static int GetCardImage(string pCardType)
		{
			// Null becomes an empty string and matching ignores case. Anything not recognised,
			// including an empty value, falls back to the generic card icon.
			switch ((pCardType ?? "").ToUpper())
			{
				case "VISA":
					return Resource.Drawable.card_visa;
				case "MASTERCARD":
					return Resource.Drawable.card_mastercard;
				case "AMERICANEXPRESS":
					return Resource.Drawable.card_amex;
				case "DISCOVER":
					return Resource.Drawable.card_discover;
				case "ADD":
					return Resource.Drawable.card_add;
				default:
					return Resource.Drawable.icon_list_card;
			}
		}
		#endregion pictures

		#region image resource lookups

		internal static int GetVehicleTypeImageResource(string pVehicleTypeName)
		{
			// Matching ignores case. An empty or unlisted name leaves rv at 0, so callers get 0
			// rather than a drawable for unknown types.
			String vehicleTypeNameUC = StringUtils.IsNullOrEmpty (pVehicleTypeName) ? 
				"" : pVehicleTypeName.ToUpper();

			int rv = 0;

            switch (vehicleTypeNameUC)
            {
                case "SEDAN":
                    rv = Resource.Drawable.blackmarker;
                    break;

                case "VAN":
                    rv = Resource.Drawable.greenmarker;
                    break;

                case "SUV":
                    rv = Resource.Drawable.yellowmarker;
                    break;

                // Minivans and minibuses share the same marker.
                case "MINIVAN":
                    rv = Resource.Drawable.redmarker;
                    break;

                case "MINIBUS":
                    rv = Resource.Drawable.redmarker;
                    break;

                case "MOTORCYCLE":
                    rv = Resource.Drawable.whitemarker;
                    break;

                case "BRANCHEDCAR":
                    rv = Resource.Drawable.branchedsedan;
                    break;
            }

            return rv;
		}
		#endregion image resource lookups

		#region house keeping

		internal static Android.Text.InputTypes GetPhoneAppInputType(Passenger.Enums.TextInputType pInputType)
		{
			// Any TextInputType not listed falls back to the person-name variation.
			switch (pInputType)
			{
				case TextInputType.PersonName : 
					return Android.Text.InputTypes.TextVariationPersonName;

				case TextInputType.Phone :
					return Android.Text.InputTypes.ClassPhone;

				case TextInputType.EmailAddress :
					return Android.Text.InputTypes.TextVariationEmailAddress;

				default :
					return Android.Text.InputTypes.TextVariationPersonName;
			}
		}

		//keeps the settings changed in the admin menu with the saved profile
		public static void UpdateSettings()
		{
			Application.SaveProfile();
		}

		public const string MissingUserPhoneMessage = "Please enter your cell phone number.";
		public const string MissingValidUserPhoneMessage = "Please enter a valid 10 digit cell phone number.";
		public const string MissingUserEMailMessage = "Please enter your e-mail address.";
		public const string MissingValidUserEMailMessage = "Please enter a valid e-mail address.";

		//the terms and privacy notice shown under the sign up fields, in the given text colour
		public static string TermsOfService(string pTextColor)
		{
			// An empty colour leaves only the zero margin in the body style; "#333333" adds
			// "color:#333333;". The two links use the terms and privacy constants above.
			return string.Format("<html><body style=\"margin:0px;{0}\">By continuing you agree to our <a href=\"{1}\">Terms and Conditions</a> and <a href=\"{2}\">Privacy Policy</a>.</body></html>",
				StringUtils.IsNullOrEmpty(pTextColor) ? "" : "color:" + pTextColor + ";", TERMS_URL, PRIVACY_URL);
		}

		public static string GetAccountNo()
		{
			// Reads the account number from the app's string resources, and an empty or null value
			// comes back as an empty string.
			string c = Application.MyApplication.Resources.GetString(Resource.String.accountNo);

			if (StringUtils.IsNullOrEmpty (c))
				c = "";

			return c;
		}
		#endregion house keeping

		#region WebRequest

        /// <summary>
        /// Makes a rest request to the ride server, specifying a service and a requestname, and posts the given data.
        /// </summary>
        /// <returns>
        /// The result, or empty string on error.
        /// </returns>
        /// <param name='pService'>
        /// Service.
        /// </param>
        /// <param name='pRequestName'>
        /// Request name.
        /// </param>
        /// <param name='pDataAsJson'>
        /// Data to be sent.
        /// </param>
        public static async Task<string> TeldaTiaWebRequestAsync(string pService, string pRequestName, string pDataAsJson)
        {
            // The URL is built the same way as for the RestClient calls, including the test-mode
            // and carrier rules.
            HttpWebRequest w = (HttpWebRequest)WebRequest.Create(TeldaTiaWebServiceURL(pService, pRequestName));
            w.ContentType = "application/json";
            w.Accept = "application/json";
            w.Method = "POST";

            string r = "";
            try
            {
                // The writer is disposed before the response is requested, which flushes and
                // closes the request body so the whole JSON is sent.
                using (var streamWriter = new StreamWriter(await w.GetRequestStreamAsync()))
                {
                    streamWriter.Write(pDataAsJson);
                }

                using (var httpResponse = await w.GetResponseAsync())
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream(), System.Text.Encoding.UTF8))
                {
                    r = await streamReader.ReadToEndAsync();
                }
            }
            catch (WebException e)
            {
                // Only WebException is caught; HttpWebRequest also raises it for HTTP error
                // statuses. Its message is logged and the empty result is returned, while any
                // other exception reaches the caller.
                Application.LogIt(e.Message);
            }

            return r;
        }

		#endregion WebRequest
	}
}
