/*
 * Builds the admin menu screen on the shared activity. Show sets the layout, makes one grid item
 * per AdminOptions value and hands the items to CommonMenuAdapter. The adapter's Click reaches
 * HandleOption through the option's int value, which is read from the tapped view's Tag. The
 * options switch test mode (after a confirmation, followed by closing the app), turn logging on or
 * off, or force the rating prompt. Back refreshes the settings and calls Application.DisplayStep.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.GoogleMaps;
using Android.OS;
using Android.Views;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using System.Collections.Generic;
using Passenger.Controls;
using Passenger.Utils;
using Xamarin.Geolocation;
using Android.Locations;



namespace Passenger.Forms
{
	public class AdminMenu
	{
		public AdminMenu ()
		{
		}

		private List<CommonMenuAdapter.GridItem> gridItemList = new List<CommonMenuAdapter.GridItem> ();
		/// <summary>
		/// Every view below belongs to this activity's content view, which FindViews replaces with
		/// the admin layout.
		/// </summary>
		private Activity _activity = Application.MyApplication;

		#region Views and Variables

		protected TextView lblVersion, lblTitle;
		protected ImageView imgHeaderBar, imgLogo;
		protected LinearLayout llBack, llMain;
		protected Button btnBack;
		protected GridView gridMenuButtons;

		#endregion

		public void Show() {
			// FindViews must run first, since lblVersion and gridMenuButtons stay null until it
			// sets the content view.
			FindViews ();
			lblVersion.Text = Application.VersionLabel;
			AddGridItems ();
			CommonMenuAdapter adapter = new CommonMenuAdapter (_activity, gridItemList);
			adapter.IncreaseButtonHeight = 30;
			adapter.Click += gridMenuButtons_Handle;
			gridMenuButtons.Adapter = adapter;

			btnBack.Click += Clicked_Back;
		}

		void gridMenuButtons_Handle (object sender, EventArgs e)
		{
			View v = (View)sender;
			//vibrate so the user knows their click was recognized
			v.PerformHapticFeedback (FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
			// Relies on the Tag holding the int id given to each GridItem in AddGridItems, for
			// example 1 for EnableLogging.
			AdminOptions option = (AdminOptions)(int)v.Tag;
			HandleOption(option);

		}

		private void HandleOption(AdminOptions option) {
			Application.LogEvent (string.Format ("Admin menu option selected: {0}", option.ToString ()));
			switch (option) {
				case AdminOptions.TestMode:
					// The target mode is the opposite of the stored one. It is saved only if the
					// user confirms, and the app then closes so that it reopens in that mode.
					bool isTest = !(Application.GetTestMode ());
					string modeName = isTest ? "Test" : "Real";
					string closeMessage = string.Format ("Switching to {0} mode requires you to close and re-open the app. Close the app now?", modeName);
					Application.MyApplication.ShowAlert (closeMessage, string.Format ("Close {0} App", modeName), () => {
						Application.SaveTestMode (isTest);
						Application.MyApplication.EndApp();
					});
					break;
				case AdminOptions.EnableLogging:
					// Logging switches at once, with no restart, and DisplayStep is the same call
					// Back uses to leave the menu.
					bool enableLogging = !Application.MyApplication.LoggingEnabled;
					Application.MyApplication.LoggingEnabled = enableLogging;
					string logMessage = string.Format ("Logging has been {0}", enableLogging ? "enabled" : "disabled");
					Toast t = Toast.MakeText (Application.MyApplication, logMessage, ToastLength.Short);
					t.SetGravity (GravityFlags.Top | GravityFlags.CenterHorizontal, 0, 0);
					t.Show ();
					Application.DisplayStep ();
					break;
				case AdminOptions.RateApp:
					LanvoDex.Controls.AppRater rater = new LanvoDex.Controls.AppRater ();
					rater.ForceDisplay = true;
					// For a fleet app, $AppName in the message is replaced by the account name,
					// and the last argument becomes "?acct=" plus the account number, so account
					// 42 gives "?acct=42". Other apps pass the message unchanged and an empty
					// string.
					rater.AppLaunched (
						Application.MyApplication,
						Application.MyAccount.Name,
						Application.IsFleetApp ? Passenger.Utils.AppInfo.MyDevice.RateAppMsg.Replace ("$AppName", Application.MyAccount.Name) : Passenger.Utils.AppInfo.MyDevice.RateAppMsg,
						Application.IsFleetApp ? string.Format ("?acct={0}", Application.MyAccount.AccountNo) : ""
					);
					break;
				default:
					break;
			}

		}

		void Clicked_Back (object o, EventArgs e)
		{
			//vibrate so the user knows their click was recognized
			btnBack.PerformHapticFeedback (FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
			// Settings are refreshed before returning to the current step.
			AppInfo.UpdateSettings ();
			Application.DisplayStep ();
		}

		private void FindViews ()
		{
			//set up form layout
			_activity.SetContentView (Resource.Layout.AdminMenu);
			lblVersion = _activity.FindViewById<TextView> (Resource.Id.lblVersion);
			imgHeaderBar = _activity.FindViewById<ImageView> (Resource.Id.imgHeaderBar);
			llBack = _activity.FindViewById<LinearLayout> (Resource.Id.llBack);
			btnBack = _activity.FindViewById<Button> (Resource.Id.btnBack);
			imgLogo = _activity.FindViewById<ImageView> (Resource.Id.imgLogo);
			lblTitle = _activity.FindViewById<TextView> (Resource.Id.lblTitle);
			llMain = _activity.FindViewById<LinearLayout> (Resource.Id.llMain);
			gridMenuButtons = _activity.FindViewById<GridView> (Resource.Id.gridMenuButtons);
			Application.SetAppTitle (imgLogo, lblTitle);
		}

		private void AddGridItems() {
			foreach (AdminOptions s in Enum.GetValues(typeof(AdminOptions))) {
				string title = "";
				switch (s) {
				case AdminOptions.TestMode:
					// Titles show the state when Show runs. With test mode on, the item reads
					// "Switch As Test"; with logging off, it reads "Enable Logging".
					title = string.Format ("{0} As Test", Application.GetTestMode () ? "Switch" : "Run");
					break;
				case AdminOptions.EnableLogging :
					title = string.Format ("{0} Logging", Application.MyApplication.LoggingEnabled ? "Disable" : "Enable");
					break;
				case AdminOptions.RateApp:
					title = "Rate App";
					break;
				default:
					break;
				}
                // Items follow the enum's declaration order, and each carries the option's int
                // value as its id.
                gridItemList.Add (new CommonMenuAdapter.GridItem ((int)s, title));
			}
		}


		
		/// <summary>
		/// Declaration order sets the grid order, and the values 0 to 2 are the ids that come back
		/// through view Tags.
		/// </summary>
		private enum AdminOptions {
			TestMode,
			EnableLogging,
			RateApp
		}
	}
}
