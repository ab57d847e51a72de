// Stand-in for the Mono.Android types the bindings name (placeholder by "host" until helper "b" lands its own file of this path; take b's version on merge).
namespace Android.Locations
{
	public interface ILocationListener : Android.Runtime.IJavaObject
	{
		void OnLocationChanged (Location location);
		void OnProviderDisabled (string provider);
		void OnProviderEnabled (string provider);
		void OnStatusChanged (string provider, Availability status, Android.OS.Bundle extras);
	}

	public enum Availability { OutOfService = 0, TemporarilyUnavailable = 1, Available = 2 }
}
