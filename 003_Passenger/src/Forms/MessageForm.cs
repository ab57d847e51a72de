/*
 * Shows a titled message screen whose body is rendered in a WebView, then returns to the app's
 * step flow when Back is tapped. Show first inflates the layout and binds the controls, so every
 * view field is usable only after that call. It then sizes the title and body font for the screen
 * class. Plain text is wrapped in a styled HTML page, while caller-supplied HTML is passed through
 * with a UTF-8 meta tag added if it lacks one. The Back handler either advances the step flow or
 * redisplays the current step, first consuming any pending forced return step.
 */
using System;
using System.Linq;
using System.Text;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using LanvoDex;
using Android.Graphics;

namespace Passenger.Forms
{
    public class MessageForm
    {
        private string title;
        private string messageText;
        private Activity activity = Application.MyApplication;

        protected ImageView imgHeaderBar;
        protected ImageButton imageButton1;
        protected Button btnBack;
        protected TextView lblTitle;
        protected WebView webview1;
        protected TextView txtVersion;

        public MessageForm(string pTitle, string pText)
        {
            title = pTitle;
            messageText = pText;
        }

        public void Show()
        {
            Show(false);
        }

        /// <summary>
        /// pProcessStep chooses what Back does: true advances through ProcessStep, false redisplays
        /// the current or forced step.
        /// </summary>
        public void Show(bool pProcessStep)
        {
            MyBlockSetup();

            Application.LogEvent(string.Format("Screen - {0}", title));

            txtVersion.Text = Application.VersionLabel;

            // Titles over 12 characters get a smaller font (24 on small screens, 25 otherwise) so
            // they fit the header.
            if (title.Length > 12)
            {
                if (Utils.AppInfo.IsSmallScreen())
                {
                    lblTitle.TextSize = 24;
                }
                else
                {
                    lblTitle.TextSize = 25;
                }
            }

            lblTitle.Text = title;
            
           
            webview1.SetBackgroundColor(new Color(240, 243, 245));

            // FontSize feeds the CSS of wrapped plain text below. On tiny screens it drops to 10
            // but is not applied to the WebView default font size; on large screens it becomes 18.
            int FontSize = 16;
            if (Utils.AppInfo.IsTinyScreen())
            {
                // A single long word cannot wrap, so a one-word title over 6 characters shrinks to
                // 24 on tiny screens.
                if (title.Split(' ').Length == 1 && title.Length > 6)
                {
                    lblTitle.TextSize = 24;
                }
                FontSize = 10;
            }
            else
            {
                if (Utils.AppInfo.IsLargeScreen())
                {
                    FontSize = FontSize + 2;
                }
                webview1.Settings.DefaultFontSize = FontSize;
            }

            // Text without "<p" counts as plain text: it is wrapped in a full HTML page with the
            // body colours and font size, and newlines become <br> so line breaks survive
            // rendering.
            if (!StringUtils.IsNullOrEmpty(messageText) && !messageText.Contains("<p"))
            {
                StringBuilder html = new StringBuilder(string.Format("<html><head><style type=\"text/css\">body,html{{background-color: #F0F3F5;font-size:{0}px;font-family:roboto-light;color:#2F3C46;margin:0px;padding:0px;}}", FontSize));
                html.AppendFormat("span{{font-family:roboto-bold;}}</style></head><meta ><body>", FontSize);
                html.AppendFormat("<p style='text-indent:5px;padding-left:5px;padding-right:5px;'>{0}</p>", messageText.Replace("\n", "<br>"));
                html.AppendLine("</body></html>");
                messageText = html.ToString();
            }

            // The wrapped page already contains "<meta", so this only prepends the UTF-8
            // declaration to caller HTML that lacks any meta tag (checked case-insensitively).
            if (!StringUtils.IsNullOrEmpty(messageText) && !messageText.ToLower().Contains("<meta"))
            {
                messageText = "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />" + messageText;
            }
            webview1.LoadDataWithBaseURL(null, messageText, "text/html", Android.Util.Xml.Encoding.Utf8.ToString(), null);
            webview1.ScrollbarFadingEnabled = false;

            btnBack.Click += delegate
            {
                btnBack.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
                if (pProcessStep)
                {
                    Application.ProcessStep(true);
                }
                else
                {
                    // A pending forced return step overrides the current step once and is reset to
                    // NoAction, so later screens are not redirected again.
                    if (Utils.AppInfo.ForceReturnToStep != Enums.PassengerStep.NoAction)
                    {
                        Utils.AppInfo.CurrentStep = Utils.AppInfo.ForceReturnToStep;
                        Utils.AppInfo.ForceReturnToStep = Enums.PassengerStep.NoAction;
                    }
                    Application.DisplayStep();
                }
            };

            if (Utils.AppInfo.IsSmallScreen() == true) { imgHeaderBar.LayoutParameters.Height = 55; }
        }


        /// <summary>
        /// SetContentView must run before the lookups, because FindViewById searches the layout
        /// that is currently set on the activity.
        /// </summary>
        private void MyBlockSetup()
        {
            activity.SetContentView(Resource.Layout.MessageView);

            imgHeaderBar = activity.FindViewById<ImageView>(Resource.Id.HeaderBar);
            btnBack = activity.FindViewById<Button>(Resource.Id.btnBack);
            lblTitle = activity.FindViewById<TextView>(Resource.Id.lblTitle);
            webview1 = activity.FindViewById<WebView>(Resource.Id.webView1);
            txtVersion = activity.FindViewById<TextView>(Resource.Id.txtVersion);
        }
    }
}
