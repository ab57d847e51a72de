// Stand-in for Android.Webkit.WebView, WebSettings, WebViewClient and CookieManager (Mono.Android): keeps what it is asked to load.
using System.Net;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
	public partial class WebView : ViewGroup
	{
		public WebView (Context context) : base (context) { }
		public WebView (Context context, IAttributeSet attrs) : base (context, attrs) { }
		public WebSettings Settings { get; } = new WebSettings ();
		public string Url { get; private set; }
		public bool ScrollbarFadingEnabled { get; set; } = true;
		string data;
		WebViewClient client;

		public void LoadUrl (string url) { Url = url; data = null; }
		public void LoadDataWithBaseURL (string baseUrl, string data, string mimeType, string encoding, string historyUrl) { Url = baseUrl ?? "about:blank"; this.data = data; }
		/// <summary>
		/// The client is only kept here; no load consults it, unlike Android.
		/// </summary>
		public void SetWebViewClient (WebViewClient client) { this.client = client; }

		internal override string Describe ()
		{
			if (data == null) return Url == null ? null : "<" + Url + ">";
			var text = Regex.Replace (WebUtility.HtmlDecode (Regex.Replace (Regex.Replace (Regex.Replace (data, "<(style|script)[^>]*>.*?</\\1>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline), "<br\\s*/?>|</p>", "\n", RegexOptions.IgnoreCase), "<[^>]*>", "")), "\\s*\n\\s*", "\n").Trim ();
			return "\"" + text.Replace ("\n", "\\n") + "\"";
		}
	}

	public class WebSettings : Java.Lang.Object
	{
		public bool JavaScriptEnabled { get; set; }
		public int DefaultFontSize { get; set; } = 16;
	}

	public class WebViewClient : Java.Lang.Object
	{
		public virtual bool ShouldOverrideUrlLoading (WebView view, string url) { return false; }
	}

	public class CookieManager : Java.Lang.Object
	{
		public static CookieManager Instance { get; } = new CookieManager ();
		public void SetAcceptCookie (bool accept) { }
	}
}
