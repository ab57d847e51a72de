/*
 * Shows a message and an HTML footer in a popup dialog built around a web view. Each Show call
 * first inflates the alert layout again. It then picks font sizes from the message length and the
 * screen size. If the footer is plain text, Show merges the message and footer into one HTML page
 * and loads it into the web view. Finally it opens a cancelable, translucent, untitled dialog on
 * the application's activity.
 */
using System;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Telephony;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Passenger.Utils;
using LanvoDex;

namespace Passenger.Views
{
	public class AlertView
	{
		private string message;
		private Activity mContext;
		private string footer;
		private Dialog dialog;
		protected ImageView imgBackground;
		protected WebView webView1;
		protected ImageButton btnOk;
		protected View MyView;

		public AlertView (string pMessage, string pFooter)
		{
			mContext = Application.MyApplication;
			message = pMessage;
			footer = pFooter;
		}

		public void Show ()
		{
			Show (false, false);
		}

		public void Show (bool pProcessStep, bool pShowOk)
		{
			// SetContentView must run first: MyView and webView1 are created there and used by
			// every later step.
			SetContentView ();
			Application.LogEvent ($"Showing Alert with message: {message}");
			int messageFontSize = 30;
			// Messages longer than 12 characters drop from 30px to 24px on small screens and 25px
			// elsewhere.
			if (message.Length > 12) {
				if (AppInfo.IsSmallScreen ())
					messageFontSize = 24;
				else
					messageFontSize = 25;
			}
			webView1.SetBackgroundColor (new Color (240, 243, 245));
			int fontSize = 16;
			if (AppInfo.IsTinyScreen ()) {
				// On tiny screens a single word longer than 6 characters, such as an 8-letter
				// word, also gets 24px. The web view's default font size is not set in this
				// branch.
				if (message.Split (' ').Length == 1 && message.Length > 6)
					messageFontSize = 24;
				fontSize = 10;
			} else {
				if (AppInfo.IsLargeScreen ())
					fontSize += 2;
				webView1.Settings.DefaultFontSize = fontSize;
			}

			// Newlines in the message and footer become <br/>. The result is stored back into
			// footer, so a later Show on the same instance finds "<html" and does not wrap it
			// again.
			if (!StringUtils.IsNullOrEmpty (footer) && !footer.Contains ("<html")) {
				StringBuilder sb = new StringBuilder (string.Format ("<!DOCTYPE html><meta name=\"viewport\" content=\"width=device-width, initial-scale=1.0\"><html><font size=\"{0}\"", fontSize));
				sb.AppendFormat (" style=\"font-size:{0}px\">", fontSize);
				sb.AppendFormat ("<p align=\"justify\" style=\"font-size:{1}px\">{0}</p>", message.Replace ("\n", "<br/>"), messageFontSize);
				sb.AppendFormat ("{0}</font>", footer.Replace ("\n", "<br/>"));
				sb.AppendLine ("</html>");
				footer = sb.ToString ();
			}
			// The doctype check ignores case and covers footers that arrive as HTML without one.
			if (!StringUtils.IsNullOrEmpty (footer) && !footer.ToLower ().Contains ("<!doctype"))
				footer = "<!DOCTYPE html>" + footer;
			webView1.LoadDataWithBaseURL (null, footer, "text/html", Android.Util.Xml.Encoding.Utf8.ToString (), null);
			webView1.ScrollbarFadingEnabled = false;
			dialog = new Dialog (mContext, Android.Resource.Style.ThemeTranslucentNoTitleBar);
			dialog.SetContentView (MyView);
			dialog.SetCancelable (true);
			dialog.Show ();
		}

		private void SetContentView ()
		{
			LayoutInflater layoutInflater = LayoutInflater.From (mContext);
			MyView = layoutInflater.Inflate (Resource.Layout.allert, null);                  
			imgBackground = MyView.FindViewById<ImageView> (Resource.Id.allert_image);
			webView1 = MyView.FindViewById<WebView> (Resource.Id.alertWeb);
			btnOk = MyView.FindViewById<ImageButton> (Resource.Id.btnOk);
		}
	}
}
