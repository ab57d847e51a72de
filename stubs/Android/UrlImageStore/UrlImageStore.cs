// Stand-in for MonoDroid.UrlImageStore: fetches image URLs over HTTP into a cache folder and calls back; null while loading or on failure.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;

namespace MonoDroid.UrlImageStore
{
	public interface IUrlImageUpdated
	{
		void UrlImageUpdated (string id, Drawable image);
	}

	public class UrlImageStore
	{
		static readonly HttpClient http = new HttpClient ();
		readonly string dir;

		public UrlImageStore (int capacity, string storeName)
		{
			dir = System.IO.Path.Combine (Device.Current.Settings.AppDataDir, "cache", storeName);
		}

		string FileOf (string key) { return System.IO.Path.Combine (dir, Uri.EscapeDataString (key)); }

		/// <summary>The cached image, or null while it is fetched; the listener hears of it on the UI thread once stored.</summary>
		public Drawable RequestImage (string key, string url, IUrlImageUpdated updated)
		{
			var file = FileOf (key);
			if (File.Exists (file)) return new BitmapDrawable (Bitmap.Blank ());
			var dev = Device.Current;
			Task.Run (async () => {
				try {
					var bytes = await http.GetByteArrayAsync (url);
					Directory.CreateDirectory (dir);
					File.WriteAllBytes (file, bytes);
					dev.Ui.Post (() => updated?.UrlImageUpdated (key, new BitmapDrawable (Bitmap.Blank ())));
				} catch (Exception e) {
					Console.Error.WriteLine ("UrlImageStore: " + url + ": " + e.Message);
				}
			});
			return null;
		}

		public void DeleteCachedFiles () { if (Directory.Exists (dir)) Directory.Delete (dir, true); }
	}
}
