using System;

using Android.Content;
using Android.Net;

using Passenger.Enums;

namespace Passenger.Utils {
	
	[BroadcastReceiver]
	public class NetworkStateChanged : Android.Content.BroadcastReceiver {

		public override void OnReceive(global::Android.Content.Context context, global::Android.Content.Intent intent) {
			// The extra is read as a boolean that defaults to false, so an intent without it takes
			// the reconnect path below.
			bool bNewStatus = intent.GetBooleanExtra(ConnectivityManager.ExtraNoConnectivity, false);
            if (bNewStatus)
            {
                Application.LogEvent("Network Connected");
                Application.HideAlertDialog();
                Application.MyApplication.RemoveDisplayDialog();
                Application.MyApplication.ShowMessageDialog(2130903055);
                return;
            }

            // The notice is removed first so that whichever path follows starts without it on
            // screen.
            Application.MyApplication.RemoveDisplayDialog();
            // During startup the services must exist before InitApp runs, so that order is kept.
            if (Application.IsAppStartingUp)
            {
                Application.MyApplication.InitServices();
                Application.LogIt(String.Format("Thread SLEEP: {0} secs......", DateTime.Now.Subtract(Application.MyApplication.AppStartTime).TotalSeconds));
                Application.MyApplication.InitApp();
                return;
            }
            // When the app had reached its end step, it restarts from InitApp instead of
            // redisplaying that step.
            if (AppInfo.CurrentStep == PassengerStep.EndApp)
            {
                Application.MyApplication.InitApp();
                return;
            }
            Application.DisplayStep();
        }

    }
}
