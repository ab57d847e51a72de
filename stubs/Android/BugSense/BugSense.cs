// Stand-in for the BugSense crash-reporting client (BugSense.Xamarin / BugSense.Core): keeps what it is given and logs it.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using BugSense.Core.Model;

namespace BugSense.Core.Model
{
	public class CrashExtraData
	{
		public CrashExtraData (string key, string value) { Key = key; Value = value; }
		public string Key { get; set; }
		public string Value { get; set; }
	}
}

namespace BugSense.Core
{
	public abstract class BugSenseHandlerBase
	{
		public string ApiKey { get; private set; }
		public string UserIdentifier { get; set; }
		public List<CrashExtraData> CrashExtraData { get; } = new List<CrashExtraData> ();
		public List<string> BreadCrumbs { get; } = new List<string> ();
		public List<string> Events { get; } = new List<string> ();
		public List<Exception> Exceptions { get; } = new List<Exception> ();

		protected void Start (string apiKey) { ApiKey = apiKey; Console.Error.WriteLine ("BugSense: session started"); }
		public void LeaveBreadCrumb (string crumb) { lock (BreadCrumbs) BreadCrumbs.Add (crumb); }
		public Task SendEventAsync (string tag) { lock (Events) Events.Add (tag); return Task.CompletedTask; }
		public void AddCrashExtraData (CrashExtraData data) { lock (CrashExtraData) { CrashExtraData.RemoveAll (d => d.Key == data.Key); CrashExtraData.Add (data); } }
		/// <summary>
		/// The extra data is ignored and nothing is sent in this stub, while the real client sends
		/// both with the report.
		/// </summary>
		public void SendException (Exception ex, List<CrashExtraData> extraData)
		{
			lock (Exceptions) Exceptions.Add (ex);
			Console.Error.WriteLine ("BugSense: exception " + ex.GetType ().Name + ": " + ex.Message);
		}
	}
}

namespace BugSense.Xamarin
{
	public class BugSenseHandler : BugSense.Core.BugSenseHandlerBase
	{
		public static BugSenseHandler Instance { get; internal set; } = new BugSenseHandler ();
		public void InitAndStartSession (Context context, string apiKey) { Start (apiKey); }
	}
}
