// Stand-in for Android.Content.Res.Resources (Mono.Android): the app's strings, drawables and screen metrics.
using Android.Graphics.Drawables;
using Android.Host;
using Android.Util;

namespace Android.Content.Res
{
	public class Resources : Java.Lang.Object
	{
		internal static readonly Resources System = new Resources ();
		public string GetString (int id) { return Device.Current.Res.GetString (id); }
		public string GetText (int id) { return GetString (id); }
		/// <summary>Every drawable is a blank placeholder.</summary>
		public Drawable GetDrawable (int id) { return new BitmapDrawable (Graphics.Bitmap.Blank ()) { ResourceId = id }; }
		public DisplayMetrics DisplayMetrics { get { var m = new DisplayMetrics (); m.Fill (); return m; } }

		public class NotFoundException : AndroidException
		{
			public NotFoundException (string message) : base (message) { }
		}
	}
}
