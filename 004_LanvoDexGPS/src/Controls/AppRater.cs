using System;
using Android.App;
using Android.Content;

namespace LanvoDex.Controls
{
    /// <summary>
    /// Asks the rider to rate the app once it has been launched EventsUntilPrompt times and
    /// RepeatDays have passed since the first launch, unless the rider said "No, thanks".
    /// </summary>
    public class AppRater
    {
        public static int EventsUntilPrompt = 3;
        public static int RepeatDays = 2;

        /// <summary>
        /// Shows the dialog now, whatever the counts say.
        /// </summary>
        public bool ForceDisplay { get; set; }

        /// <summary>
        /// Counts a launch and shows the rate dialog when it is due. pLinkQuery is added to the
        /// store link the Rate button opens.
        /// </summary>
        public void AppLaunched(Context pContext, string pAppName, string pMessage, string pLinkQuery)
        {
            ISharedPreferences prefs = pContext.GetSharedPreferences("apprater", FileCreationMode.Private);

            if (prefs.GetBoolean("dontshowagain", false) && !ForceDisplay)
            {
                return;
            }

            ISharedPreferencesEditor editor = prefs.Edit();

            long launchCount = prefs.GetLong("launch_count", 0) + 1;
            editor.PutLong("launch_count", launchCount);

            long firstLaunch = prefs.GetLong("date_firstlaunch", 0);
            if (firstLaunch == 0)
            {
                firstLaunch = DateTime.UtcNow.Ticks;
                editor.PutLong("date_firstlaunch", firstLaunch);
            }

            editor.Commit();

            if (ForceDisplay || (launchCount >= EventsUntilPrompt && DateTime.UtcNow >= new DateTime(firstLaunch, DateTimeKind.Utc).AddDays(RepeatDays)))
            {
                ShowRateDialog(pContext, pAppName, pMessage, pLinkQuery, editor);
            }
        }

        private void ShowRateDialog(Context pContext, string pAppName, string pMessage, string pLinkQuery, ISharedPreferencesEditor pEditor)
        {
            if (string.IsNullOrEmpty(pMessage))
            {
                pMessage = string.Format("If you enjoy using {0}, please take a moment to rate it. Thanks for your support!", pAppName);
            }

            new AlertDialog.Builder(pContext)
                .SetTitle(string.Format("Rate {0}", pAppName))
                .SetMessage(pMessage)
                .SetPositiveButton(string.Format("Rate {0}", pAppName), (s, e) =>
                {
                    pEditor.PutBoolean("dontshowagain", true);
                    pEditor.Commit();
                    string link = string.Format("market://details?id={0}{1}", pContext.PackageName, pLinkQuery);
                    pContext.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(link)));
                })
                .SetNeutralButton("Remind me later", (s, e) =>
                {
                    pEditor.PutLong("launch_count", 0);
                    pEditor.PutLong("date_firstlaunch", DateTime.UtcNow.Ticks);
                    pEditor.Commit();
                })
                .SetNegativeButton("No, thanks", (s, e) =>
                {
                    pEditor.PutBoolean("dontshowagain", true);
                    pEditor.Commit();
                })
                .Show();
        }
    }
}
