// Stand-in for Com.Facebook.Settings of the Facebook Android SDK 3.x: install publications are recorded.
using System.Collections.Generic;
using Android.Content;

namespace Com.Facebook
{
	public static class Settings
	{
		public static List<string> PublishedInstalls { get; } = new List<string> ();
		public static void PublishInstallAsync (Context context, string applicationId) { lock (PublishedInstalls) PublishedInstalls.Add (applicationId); }
	}
}
