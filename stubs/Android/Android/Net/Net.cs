// Stand-in for Android.Net (Mono.Android): Uri and the connectivity broadcast's names.
namespace Android.Net
{
	public class ConnectivityManager : Java.Lang.Object
	{
		public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE", ExtraNetworkInfo = "networkInfo", ExtraNoConnectivity = "noConnectivity";
	}

	public class Uri : Java.Lang.Object
	{
		readonly string text;
		Uri (string text) { this.text = text; }
		public static Uri Parse (string uriString) { return new Uri (uriString); }
		public override string ToString () { return text; }
	}
}
