// Stand-in for Xamarin.Geolocation (Xamarin.Mobile): the device's fix.
using System;
using Android.Content;
using Android.Host;

namespace Xamarin.Geolocation
{
	public class Position
	{
		public Position () { }
		public DateTimeOffset Timestamp { get; set; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public double Accuracy { get; set; }
		public double Speed { get; set; }
	}

	public class PositionEventArgs : EventArgs
	{
		public PositionEventArgs (Position position) { Position = position; }
		public Position Position { get; }
	}

	public enum GeolocationError { PositionUnavailable, Unauthorized }

	public class PositionErrorEventArgs : EventArgs
	{
		public PositionErrorEventArgs (GeolocationError error) { Error = error; }
		public GeolocationError Error { get; }
	}

	/// <summary>Listens to the device's fix while started; the app never starts it.</summary>
	public class Geolocator
	{
		public Geolocator (Context context) { }
		public double DesiredAccuracy { get; set; } = 100;
		public bool IsGeolocationEnabled { get { return Device.Current.Settings.Latitude != null; } }
		/// <summary>
		/// Never raised in this stub, unlike the real one while listening.
		/// </summary>
		public event EventHandler<PositionEventArgs> PositionChanged;
		public event EventHandler<PositionErrorEventArgs> PositionError;
		public void StopListening () { }
	}
}
