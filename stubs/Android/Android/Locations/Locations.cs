// Stand-in for Android.Locations (Mono.Android): the device's fix through LocationManager, and a Geocoder with no service behind it.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Host;

namespace Android.Locations
{
	public enum Accuracy { NoRequirement = 0, Fine = 1, Coarse = 2 }

	public partial class Location : Java.Lang.Object
	{
		public Location (string provider) { Provider = provider; }
		public string Provider { get; set; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public float Speed { get; set; }
		public float Accuracy { get; set; }
	}

	public partial class Criteria : Java.Lang.Object
	{
		public Accuracy Accuracy { get; set; }
	}

	/// <summary>Reports the fix in the device settings; listeners hear of it when they register and whenever it is set.</summary>
	public class LocationManager : Java.Lang.Object
	{
		public const string NetworkProvider = "network", GpsProvider = "gps";
		readonly Dictionary<ILocationListener, Action> listeners = new Dictionary<ILocationListener, Action> ();

		static Location Fix (string provider)
		{
			var s = Device.Current.Settings;
			if (s.Latitude == null || s.Longitude == null) return null;
			return new Location (provider) { Latitude = s.Latitude.Value, Longitude = s.Longitude.Value, Accuracy = 20 };
		}

		public Location GetLastKnownLocation (string provider) { return Fix (provider); }
		/// <summary>
		/// Always gps in this stub, whatever the criteria; Android picks by criteria and can return
		/// null.
		/// </summary>
		public string GetBestProvider (Criteria criteria, bool enabledOnly) { return GpsProvider; }

		/// <summary>
		/// minTime and minDistance are ignored in this stub.
		/// </summary>
		public void RequestLocationUpdates (string provider, long minTime, float minDistance, ILocationListener listener)
		{
			var dev = Device.Current;
			RemoveUpdates (listener);
			Action tell = () => { var f = Fix (provider); if (f != null && listeners.ContainsKey (listener)) listener.OnLocationChanged (f); };
			listeners [listener] = tell;
			dev.FixListeners.Add (tell);
			dev.Ui.Post (tell);
		}

		public void RemoveUpdates (ILocationListener listener)
		{
			if (listeners.Remove (listener, out var tell)) Device.Current.FixListeners.Remove (tell);
		}
	}

	public class Address : Java.Lang.Object
	{
		public Address (Java.Util.Locale locale) { Locale = locale; }
		public Java.Util.Locale Locale { get; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public string SubThoroughfare { get; set; }
		public string Thoroughfare { get; set; }
		public string Locality { get; set; }
		public string AdminArea { get; set; }
		public string CountryCode { get; set; }
		public string PostalCode { get; set; }
	}

	/// <summary>As on a device without the platform's geocoding service.</summary>
	public class Geocoder : Java.Lang.Object
	{
		public Geocoder (Context context) { }
		public IList<Address> GetFromLocation (double latitude, double longitude, int maxResults) { throw new Java.IO.IOException ("Service not Available"); }
	}
}
