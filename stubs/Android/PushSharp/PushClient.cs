// Stand-in for the PushSharp GCM client (PushSharp.Client.MonoForAndroid): its checks pass; it keeps what Register asks and the id it holds.
using System.Collections.Generic;
using Android.Content;

namespace PushSharp.Client
{
	public static class PushClient
	{
		/// <summary>Sender ids of each Register call.</summary>
		public static List<string[]> Registrations { get; } = new List<string[]> ();
		/// <summary>The registration id GCM gave this device; none until one is delivered.</summary>
		public static string RegistrationId { get; set; } = "";

		public static void CheckDevice (Context context) { }
		public static void CheckManifest (Context context) { }
		public static string GetRegistrationId (Context context) { return RegistrationId; }
		public static void Register (Context context, params string [] senderIds) { lock (Registrations) Registrations.Add (senderIds); }
	}
}
