// Stand-in for Android.Provider.Settings.Secure (Mono.Android): android_id from the device settings.
using Android.Content;
using Android.Host;

namespace Android.Provider
{
	public static class Settings
	{
		public static class Secure
		{
			public const string AndroidId = "android_id", InstallNonMarketApps = "install_non_market_apps";
			public static string GetString (ContentResolver resolver, string name) { return name == AndroidId ? Device.Current.Settings.AndroidId : null; }
			/// <summary>
			/// Always returns def here, unlike Android.
			/// </summary>
			public static int GetInt (ContentResolver resolver, string name, int def) { return def; }
		}
	}
}
