using System;
using Android.Runtime;

namespace Com.Garrinia.Push {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.garrinia.push']/class[@name='GarriniaNotificationUtils']"
	[global::Android.Runtime.Register ("com/garrinia/push/GarriniaNotificationUtils", DoNotGenerateAcw=true)]
	public sealed class GarriniaNotificationUtils : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.garrinia.push']/class[@name='GarriniaNotificationUtils']/field[@name='GARRINIA_NOTIFICATION_BODY_KEY']"
		[Register ("GARRINIA_NOTIFICATION_BODY_KEY")]
		public const string GarriniaNotificationBodyKey = (string) "garrinia_notification_body";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.garrinia.push']/class[@name='GarriniaNotificationUtils']/field[@name='GARRINIA_NOTIFICATION_OPENED_SCHEME_KEY']"
		[Register ("GARRINIA_NOTIFICATION_OPENED_SCHEME_KEY")]
		public const string GarriniaNotificationOpenedSchemeKey = (string) "garrinia_notification_opened_scheme";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.garrinia.push']/class[@name='GarriniaNotificationUtils']/field[@name='GARRINIA_NOTIFICATION_OPENED_FALLBACK_DEFAULT_APP']"
		[Register ("GARRINIA_NOTIFICATION_OPENED_FALLBACK_DEFAULT_APP")]
		public const string GarriniaNotificationOpenedFallbackDefaultApp = (string) "garrinia_notification_opened_fallback_default_app";

		/// <summary>
		/// Only wraps an existing Java reference. The key constants above are const, so callers
		/// compile in their values; if the Java library changes a key, it must change here and
		/// callers be rebuilt.
		/// </summary>
		internal GarriniaNotificationUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
