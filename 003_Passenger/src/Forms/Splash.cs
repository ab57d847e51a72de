/*
 * Shows the splash layout, clears the current reservation, and then moves the app to the
 * driver-selection map step. The step change is started from a new background thread, which hands
 * it back to the UI thread, so it is queued there rather than run inside Show.
 */
using Android.App;
using Android.Widget;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.OS;
using Android.Webkit;
using LanvoDex;
using Passenger.Utils;

namespace Passenger.Forms
{
	public class Splash
	{
		protected Android.Webkit.WebView webView;
		private Android.App.Activity activity = Application.MyApplication;
		public void Show()
		{
			OpenView();
			Application.LogEvent("SplashStart");
			Application.MyApplication.SetContentView(Resource.Layout.Splash);

			Application.CurrentReservation = null;

			// The thread does no work of its own; it only posts the step change and display to the
			// UI thread.
			new System.Threading.Thread(new System.Threading.ThreadStart(() =>
			{
				Application MyApp = Application.MyApplication;
				MyApp.RunOnUiThread(() =>
				{
					AppInfo.CurrentStep = Passenger.Enums.PassengerStep.SelectDriverMap;
					Application.DisplayStep();
				});
			})).Start();
		}

		private void OpenView()
		{
			activity.SetContentView(Resource.Layout.Splash);
			webView = activity.FindViewById<WebView>(Resource.Id.SplashWebView);
		}
	}
}
