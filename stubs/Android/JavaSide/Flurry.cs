// Stand-in for the Java class com/flurry/android/FlurryAgent: keeps sessions, events, timed events, errors, page views, user data and settings.
using System;
using System.Collections.Generic;
using System.Linq;

namespace JavaSide
{
	public sealed class FlurryEventJ
	{
		public string Name;
		public Dictionary<string, string> Parameters;
		public bool Timed, Ended;
	}

	/// <summary>
	/// Everything stays in these lists and tables; the real FlurryAgent sends sessions, events and
	/// errors to Flurry's servers.
	/// </summary>
	public static class FlurryAgentJ
	{
		public const int AgentVersion = 1;
		// Contexts with an open session and the API key each was opened with.
		public static readonly List<KeyValuePair<JObject, string>> Sessions = new List<KeyValuePair<JObject, string>> ();
		public static readonly List<FlurryEventJ> Events = new List<FlurryEventJ> ();
		// Error id, message and class, as given.
		public static readonly List<string[]> Errors = new List<string[]> ();
		public static int PageViews;
		public static string PhoneId;
		public static readonly Dictionary<string, string> UserCookies = new Dictionary<string, string> ();
		// Values given to the setters, by name without "set" (UserId, Age, Gender, LogLevel, ...).
		public static readonly Dictionary<string, object> Settings = new Dictionary<string, object> { { "CaptureUncaughtExceptions", true } };

		internal static object Setting (string name)
		{
			lock (Settings)
				return Settings.TryGetValue (name, out var v) ? v : null;
		}

		internal static void Set (string name, object value)
		{
			lock (Settings)
				Settings [name] = value;
		}

		internal static void Log (string name, object parameters, bool timed)
		{
			var p = parameters is JMap m ? m.Items.ToDictionary (e => e.Key.ToString (), e => e.Value?.ToString ()) : null;
			lock (Events)
				Events.Add (new FlurryEventJ { Name = name, Parameters = p, Timed = timed });
		}
	}

	public static partial class JavaVm
	{
		static void DefineFlurry ()
		{
			Interface ("android/location/LocationListener");
			var f = Define ("com/flurry/android/FlurryAgent", "java/lang/Object", null, "android/location/LocationListener");
			void S (string name, string sig, Body b) => f.Static (name, sig, (s, a) => {
				Log ("FlurryAgent", name, a);
				return b (s, a);
			});
			void I (string name, string sig) => f.Method (name, sig, (s, a) => {
				Log ("FlurryAgent", name, a);
				return null;
			});
			S ("getAgentVersion", "()I", (s, a) => FlurryAgentJ.AgentVersion);
			S ("getForbidPlaintextFallback", "()Z", (s, a) => false);
			S ("isCaptureUncaughtExceptions", "()Z", (s, a) => FlurryAgentJ.Setting ("CaptureUncaughtExceptions"));
			S ("getPhoneId", "()Ljava/lang/String;", (s, a) => FlurryAgentJ.PhoneId);
			S ("onStartSession", "(Landroid/content/Context;Ljava/lang/String;)V", (s, a) => {
				if (a [0] == null || string.IsNullOrEmpty ((string) a [1]))
					throw new Java.Lang.IllegalArgumentException ("Context and API key are required");
				lock (FlurryAgentJ.Sessions) {
					FlurryAgentJ.PhoneId = FlurryAgentJ.PhoneId ?? "AND" + Guid.NewGuid ().ToString ("N").Substring (0, 16);
					FlurryAgentJ.Sessions.Add (new KeyValuePair<JObject, string> ((JObject) a [0], (string) a [1]));
				}
				return null;
			});
			S ("onEndSession", "(Landroid/content/Context;)V", (s, a) => {
				lock (FlurryAgentJ.Sessions) {
					int i = FlurryAgentJ.Sessions.FindLastIndex (p => p.Key == a [0]);
					if (i >= 0)
						FlurryAgentJ.Sessions.RemoveAt (i);
				}
				return null;
			});
			S ("logEvent", "(Ljava/lang/String;)V", (s, a) => { FlurryAgentJ.Log ((string) a [0], null, false); return null; });
			S ("logEvent", "(Ljava/lang/String;Z)V", (s, a) => { FlurryAgentJ.Log ((string) a [0], null, (bool) a [1]); return null; });
			S ("logEvent", "(Ljava/lang/String;Ljava/util/Map;)V", (s, a) => { FlurryAgentJ.Log ((string) a [0], a [1], false); return null; });
			S ("logEvent", "(Ljava/lang/String;Ljava/util/Map;Z)V", (s, a) => { FlurryAgentJ.Log ((string) a [0], a [1], (bool) a [2]); return null; });
			S ("onEvent", "(Ljava/lang/String;)V", (s, a) => { FlurryAgentJ.Log ((string) a [0], null, false); return null; });
			S ("onEvent", "(Ljava/lang/String;Ljava/util/Map;)V", (s, a) => { FlurryAgentJ.Log ((string) a [0], a [1], false); return null; });
			S ("endTimedEvent", "(Ljava/lang/String;)V", (s, a) => {
				lock (FlurryAgentJ.Events) {
					var e = FlurryAgentJ.Events.LastOrDefault (x => x.Name == (string) a [0] && x.Timed && !x.Ended);
					if (e != null)
						e.Ended = true;
				}
				return null;
			});
			S ("onError", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", (s, a) => {
				lock (FlurryAgentJ.Errors)
					FlurryAgentJ.Errors.Add (new [] { (string) a [0], (string) a [1], (string) a [2] });
				return null;
			});
			S ("onPageView", "()V", (s, a) => FlurryAgentJ.PageViews++);
			S ("addUserCookie", "(Ljava/lang/String;Ljava/lang/String;)V", (s, a) => { lock (FlurryAgentJ.UserCookies) FlurryAgentJ.UserCookies [(string) a [0]] = (string) a [1]; return null; });
			S ("clearUserCookies", "()V", (s, a) => { lock (FlurryAgentJ.UserCookies) FlurryAgentJ.UserCookies.Clear (); return null; });
			S ("enableAppCircle", "()V", (s, a) => { FlurryAgentJ.Set ("AppCircle", true); return null; });
			// Setters only record the value; the real agent acts on them, e.g. setLogEnabled turns
			// its log output on or off.
			foreach (var p in new [] { "Age:I", "LogLevel:I", "CaptureUncaughtExceptions:Z", "LogEnabled:Z", "LogEvents:Z", "ReportLocation:Z", "UseHttps:Z",
				"ContinueSessionMillis:J", "Gender:B", "LocationCriteria:Landroid/location/Criteria;", "CanvasUrl:Ljava/lang/String;", "CatalogIntentName:Ljava/lang/String;",
				"DefaultNoAdsMessage:Ljava/lang/String;", "GetAppUrl:Ljava/lang/String;", "ReportUrl:Ljava/lang/String;", "UserId:Ljava/lang/String;", "VersionName:Ljava/lang/String;" }) {
				string name = p.Substring (0, p.IndexOf (':'));
				S ("set" + name, "(" + p.Substring (name.Length + 1) + ")V", (s, a) => { FlurryAgentJ.Set (name, a [0]); return null; });
			}
			I ("onLocationChanged", "(Landroid/location/Location;)V");
			I ("onProviderDisabled", "(Ljava/lang/String;)V");
			I ("onProviderEnabled", "(Ljava/lang/String;)V");
			I ("onStatusChanged", "(Ljava/lang/String;ILandroid/os/Bundle;)V");
		}
	}
}
