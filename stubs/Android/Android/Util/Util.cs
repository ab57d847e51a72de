// Stand-in for Android.Util (Mono.Android): attribute sets, display metrics from the device's screen, Log, Xml encodings.
using System;
using Android.Host;

namespace Android.Util
{
	public interface IAttributeSet : Android.Runtime.IJavaObject
	{
	}

	public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2 }

	public class DisplayMetrics : Java.Lang.Object
	{
		public int WidthPixels, HeightPixels;
		public float Density;

		internal void Fill ()
		{
			var s = Device.Current.Settings;
			WidthPixels = s.ScreenWidth; HeightPixels = s.ScreenHeight;
			Density = s.Density;
		}
	}

	public static class Log
	{
		/// <summary>
		/// Always returns 0 here; Android returns the bytes written.
		/// </summary>
		public static int Debug (string tag, string msg) { Console.Error.WriteLine ("D/" + tag + ": " + msg); return 0; }
	}

	public class AndroidException : Java.Lang.Exception
	{
		public AndroidException (string message) : base (message) { }
	}

	public static class Xml
	{
		public sealed class Encoding : Java.Lang.Object
		{
			readonly string name;
			Encoding (string name) { this.name = name; }
			public static readonly Encoding Utf8 = new Encoding ("UTF-8");
			public override string ToString () { return name; }
		}
	}
}
