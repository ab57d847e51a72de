// Stand-in for Android.GoogleMaps (Mono.Android.GoogleMaps, Maps API v1): keeps overlays, centre and zoom; draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Util;
using Android.Views;

namespace Android.GoogleMaps
{
	public abstract partial class MapActivity : Android.App.Activity
	{
		protected abstract bool IsRouteDisplayed { get; }
	}

	public class GeoPoint : Java.Lang.Object
	{
		public GeoPoint (int latitudeE6, int longitudeE6) { LatitudeE6 = latitudeE6; LongitudeE6 = longitudeE6; }
		public int LatitudeE6 { get; }
		public int LongitudeE6 { get; }
		public override bool Equals (object o) { return o is GeoPoint p && p.LatitudeE6 == LatitudeE6 && p.LongitudeE6 == LongitudeE6; }
		public override int GetHashCode () { return LatitudeE6 * 31 + LongitudeE6; }
		public override string ToString () { return (LatitudeE6 / 1e6).ToString ("0.000000") + "," + (LongitudeE6 / 1e6).ToString ("0.000000"); }
	}

	public interface IProjection : Android.Runtime.IJavaObject
	{
		GeoPoint FromPixels (int x, int y);
	}

	public partial class MapView : ViewGroup, IPickable
	{
		public MapView (Context context, string apiKey) : base (context) { Init (); }
		public MapView (Context context, IAttributeSet attrs) : base (context, attrs) { Init (); }
		public MapView (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle) { Init (); }
		void Init () { Controller = new MapController (this); Clickable = true; }

		public MapController Controller { get; private set; }
		public IList<Overlay> Overlays { get; } = new List<Overlay> ();
		public GeoPoint MapCenter { get; internal set; } = new GeoPoint (0, 0);
		public int ZoomLevel { get; internal set; } = 1;
		public bool Traffic { get; set; }
		public bool Satellite { get; set; }
		public IProjection Projection { get { return new MapProjection (this); } }
		public void DisplayZoomControls (bool takeFocus) { }

		class MapProjection : Java.Lang.Object, IProjection
		{
			readonly MapView map;
			public MapProjection (MapView map) { this.map = map; }
			/// <summary>Equirectangular: 256 pixels span the world at zoom 0, centred on the map's centre.</summary>
			public GeoPoint FromPixels (int x, int y)
			{
				var s = Device.Current.Settings;
				// At zoom 1 a pixel spans 360e6 / 512 = 703125 E6 units on either axis. Google
				// Maps uses Mercator, so there a pixel's latitude span shrinks away from the
				// equator.
				double e6PerPixel = 360e6 / (256 * Math.Pow (2, map.ZoomLevel));
				return new GeoPoint ((int)(map.MapCenter.LatitudeE6 - (y - s.ScreenHeight / 2) * e6PerPixel), (int)(map.MapCenter.LongitudeE6 + (x - s.ScreenWidth / 2) * e6PerPixel));
			}
		}

		IEnumerable<(ItemizedOverlay o, int i, OverlayItem item)> Pins ()
		{
			foreach (var o in Overlays)
				if (o is ItemizedOverlay io)
					for (int i = 0; i < io.Size (); i++) yield return (io, i, io.Item (i));
		}

		/// <summary>A tap on the n-th pin of the map's itemized overlays.</summary>
		int IPickable.Picks { get { return Pins ().Count (); } }
		void IPickable.PickItem (int index)
		{
			int n = 0;
			foreach (var p in Pins ()) if (n++ == index) { p.o.Tap (p.i); return; }
			throw new ArgumentOutOfRangeException (nameof (index));
		}

		GeoPoint dragTo;

		/// <summary>Overlays see a touch first (topmost first); unless one takes it, a move pans the map.</summary>
		public override bool OnTouchEvent (MotionEvent e)
		{
			for (int i = Overlays.Count - 1; i >= 0; i--)
				if (Overlays [i]?.OnTouchEvent (e, this) == true) return true;
			if (e.Action == MotionEventActions.Move && dragTo != null) MapCenter = dragTo;
			return true;
		}

		/// <summary>A finger drags the map by (dx, dy) pixels and lifts; the map then draws two frames as it settles.</summary>
		internal void Drag (int dx, int dy)
		{
			var s = Device.Current.Settings;
			dragTo = Projection.FromPixels (s.ScreenWidth / 2 - dx, s.ScreenHeight / 2 - dy);
			foreach (var a in new [] { MotionEventActions.Down, MotionEventActions.Move, MotionEventActions.Up }) OnTouchEvent (new MotionEvent (a));
			dragTo = null;
			for (int frame = 0; frame < 2; frame++)
				foreach (var o in new List<Overlay> (Overlays)) { o?.Draw (null, this, true); o?.Draw (null, this, false); }
		}

		internal override string Describe () { return "centre " + MapCenter + " zoom " + ZoomLevel; }

		internal override void RenderChildren (StringBuilder sb, int depth)
		{
			int n = 0;
			foreach (var p in Pins ())
				sb.Append (' ', depth * 2).AppendLine ("[" + n++ + "] pin " + p.item?.Point + " \"" + p.item?.Title + "\"" + (string.IsNullOrEmpty (p.item?.Snippet) ? "" : " \"" + p.item.Snippet + "\""));
			foreach (var o in Overlays) if (o is MyLocationOverlay m && m.MyLocation != null) sb.Append (' ', depth * 2).AppendLine ("my location " + m.MyLocation);
			base.RenderChildren (sb, depth);
		}

		protected override ViewGroup.LayoutParams NewParams () { return new LayoutParams (-2, -2, MapCenter, 81); }

		public new class LayoutParams : ViewGroup.LayoutParams
		{
			public const int ModeMap = 0, ModeView = 1;
			public LayoutParams (int width, int height, GeoPoint point, int alignment) : base (width, height) { Point = point; }
			public GeoPoint Point { get; set; }
			public int Mode { get; set; }
		}
	}

	public class MapController : Java.Lang.Object
	{
		readonly MapView map;
		internal MapController (MapView map) { this.map = map; }
		public void AnimateTo (GeoPoint point) { map.MapCenter = point; }
		public void SetCenter (GeoPoint point) { map.MapCenter = point; }
		public int SetZoom (int zoomLevel) { return map.ZoomLevel = Math.Max (1, Math.Min (21, zoomLevel)); }
		public void ZoomToSpan (int latSpanE6, int lonSpanE6)
		{
			int span = Math.Max (1, Math.Max (Math.Abs (latSpanE6), Math.Abs (lonSpanE6)));
			SetZoom ((int)Math.Floor (Math.Log (360e6 / span, 2)));
		}
	}

	public class Overlay : Java.Lang.Object
	{
		public virtual void Draw (Canvas canvas, MapView mapView, bool shadow) { }
		public virtual bool OnTouchEvent (MotionEvent e, MapView mapView) { return false; }
	}

	public class OverlayItem : Java.Lang.Object
	{
		public OverlayItem (GeoPoint point, string title, string snippet) { Point = point; Title = title; Snippet = snippet; }
		public GeoPoint Point { get; }
		public string Title { get; }
		public string Snippet { get; }
	}

	public abstract class ItemizedOverlay : Overlay
	{
		protected ItemizedOverlay (Drawable defaultMarker) { DefaultMarker = defaultMarker; }
		protected Drawable DefaultMarker { get; }
		protected abstract Java.Lang.Object CreateItem (int i);
		public abstract int Size ();
		protected virtual bool OnTap (int index) { return false; }
		/// <summary>
		/// This does nothing in this stub, and items come from CreateItem each time the pins are
		/// listed. Android's Populate creates and keeps them.
		/// </summary>
		protected void Populate () { }
		internal OverlayItem Item (int i) { return CreateItem (i) as OverlayItem; }
		internal bool Tap (int i) { return OnTap (i); }
		protected static Drawable BoundCenterBottom (Drawable d)
		{
			int w = Math.Max (0, d.IntrinsicWidth), h = Math.Max (0, d.IntrinsicHeight);
			d.SetBounds (-w / 2, -h, w - w / 2, 0);
			return d;
		}
	}

	/// <summary>Once enabled, its location is the device's fix.</summary>
	public class MyLocationOverlay : Overlay
	{
		public MyLocationOverlay (Context context, MapView mapView) { }
		public bool IsMyLocationEnabled { get; private set; }
		/// <summary>
		/// This always reports success in this stub, while Android's returns false when no location
		/// source can be enabled.
		/// </summary>
		public bool EnableMyLocation () { IsMyLocationEnabled = true; return true; }
		public GeoPoint MyLocation {
			get {
				var s = Device.Current.Settings;
				return IsMyLocationEnabled && s.Latitude != null ? new GeoPoint ((int)(s.Latitude.Value * 1e6), (int)(s.Longitude.Value * 1e6)) : null;
			}
		}
	}
}
