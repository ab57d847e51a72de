// Stand-in for Android.Content.PM (Mono.Android): package info from the app's AndroidManifest.xml, and activity attribute enums.
using System.IO;
using System.Xml.Linq;
using Android.Host;

namespace Android.Content.PM
{
	public enum PackageInfoFlags { Activities = 1 }
	public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }
	public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }

	public class PackageManager : Java.Lang.Object
	{
		internal static XElement Manifest { get { return XDocument.Load (Path.Combine (Device.Current.Res.Dir, "Properties", "AndroidManifest.xml")).Root; } }

		/// <summary>
		/// Flags are ignored in this stub; Android fills in activities when asked.
		/// </summary>
		public PackageInfo GetPackageInfo (string packageName, PackageInfoFlags flags)
		{
			var m = Manifest;
			if (m.Attribute ("package")?.Value != packageName) throw new NameNotFoundException (packageName);
			return new PackageInfo { PackageName = packageName, VersionName = m.Attribute (AppResources.A + "versionName")?.Value };
		}

		public class NameNotFoundException : Android.Util.AndroidException
		{
			public NameNotFoundException (string name) : base (name) { }
		}
	}

	public class PackageInfo : Java.Lang.Object
	{
		public string PackageName, VersionName;
	}
}
