// Stand-in for the Android types of Mono.Android that the Garrinia and Flurry bindings name; their members are in the host's parts.
using System;
using Android.Runtime;

namespace Android.Content
{
	public abstract partial class Context : Java.Lang.Object { }
	public partial class ContextWrapper : Context { }
}

namespace Android.Views
{
	public partial class ContextThemeWrapper : Android.Content.ContextWrapper { }
	public partial class View : Java.Lang.Object { }
}

namespace Android.App
{
	public partial class Activity : Android.Views.ContextThemeWrapper { }
}

namespace Android.Widget
{
	public partial class ImageView : Android.Views.View { }
}

namespace Android.OS
{
	public partial class Bundle : Java.Lang.Object { }
}

namespace Android.Locations
{
	public partial class Location : Java.Lang.Object { }
	public partial class Criteria : Java.Lang.Object { }

	public enum Availability
	{
		OutOfService = 0,
		TemporarilyUnavailable = 1,
		Available = 2
	}

	public partial interface ILocationListener : IJavaObject
	{
		void OnLocationChanged (Location location);
		void OnProviderDisabled (string provider);
		void OnProviderEnabled (string provider);
		void OnStatusChanged (string provider, Availability status, Android.OS.Bundle extras);
	}
}

namespace Android.Graphics.Drawables
{
	// Named only by a using in the Garrinia binding; the host's part gives it its base and members.
	public partial class Drawable { }
}
