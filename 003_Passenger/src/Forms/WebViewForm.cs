/*
 * Displays a web page inside the app under a header bar, with a back button that returns through
 * the app's step processing. The URL is fixed when the form is constructed and is loaded by Show
 * once OpenView has bound the views. Unless the caller passes true, a MyWebViewClient is attached,
 * so link taps load in this same WebView instead of being handed to another app.
 */
using Android.Widget;
using Android.Webkit;
using Android.Views;
using Passenger.Enums;

namespace Passenger.Forms
{
	public class WebViewForm
	{
		private Android.App.Activity activity = Application.MyApplication;
		private string Url;

		protected ImageView imgHeaderBar;
		protected LinearLayout llBack;
		protected Button btnBack;
		protected ImageView imgLogo;
		protected TextView lblTitle;
		protected Android.Webkit.WebView webView;

		public WebViewForm(string pUrl)
		{
			Url = pUrl;
		}

		public void Show()
		{
			// The parameterless overload keeps navigation inside the WebView.
			Show(false);
		}

		public void Show(bool pAllowBrowserToExitApp)
		{
			OpenView();

			// JavaScript is turned on before the first load, so the initial page can run its
			// scripts.
			webView.Settings.JavaScriptEnabled = true;
			webView.LoadUrl(this.Url);

			if (!pAllowBrowserToExitApp)
			{
				MyWebViewClient webViewClient = new MyWebViewClient();
				webView.SetWebViewClient(webViewClient);
			}

			btnBack.Click += (c, e) =>
			{
				Application.ProcessStep(false);
			};
		}

		private void OpenView()
		{
			activity.SetContentView(Resource.Layout.WebViewForm);
			imgHeaderBar = activity.FindViewById<ImageView>(Resource.Id.imgHeaderBar);
			llBack = activity.FindViewById<LinearLayout>(Resource.Id.llBack);
			btnBack = activity.FindViewById<Button>(Resource.Id.btnBack);
			imgLogo = activity.FindViewById<ImageView>(Resource.Id.imgLogo);
			lblTitle = activity.FindViewById<TextView>(Resource.Id.lblTitle);
			// The web view is found under the SplashWebView id, the same id the splash layout
			// uses.
			webView = activity.FindViewById<Android.Webkit.WebView>(Resource.Id.SplashWebView);

			Application.SetAppTitle(imgLogo, lblTitle);
		}

		public class MyWebViewClient : WebViewClient
		{
			/// <summary>
			/// Returning false lets the WebView handle the navigation itself. Each link tap also
			/// re-enables JavaScript and sets a grey background of 0xC2 on every channel.
			/// </summary>
			public override bool ShouldOverrideUrlLoading(WebView view, string url)
			{
				view.Settings.JavaScriptEnabled = true;
				view.SetBackgroundColor(new Android.Graphics.Color(0xC2, 0xC2, 0xC2));
				view.LoadUrl(url);
				return false;
			}
		}
	}
}
