/*
 * Detects when the map has come to rest after the user lifts a finger, and then raises
 * OnMapStoppedMoving. A touch release sets IsMapMoving. Each later non-shadow Draw compares the
 * geo point under the view's top-left pixel with the one from the previous draw. When two draws in
 * a row match, the flag is cleared and the event fires.
 */
using System;
using Android.Graphics;
using System.Timers;
using Android.GoogleMaps;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Xamarin.Geolocation;
using Passenger.Utils;
using Android.Locations;



namespace Passenger.Controls
{
    public class OnMoveOverlay : Overlay
    {
		/// <summary>
		/// Static, so the last seen corner is shared by every instance of this overlay.
		/// </summary>
		private static GeoPoint LastTopLeft = new GeoPoint(0,0);
		private static GeoPoint TopLeft = null;

        public bool IsMapMoving = false; 
		private EventHandler MapStoppedMoving;

		public event EventHandler OnMapStoppedMoving
		{
			add { MapStoppedMoving = (EventHandler)Delegate.Combine(MapStoppedMoving, value); }
			remove { MapStoppedMoving = (EventHandler)Delegate.Remove(MapStoppedMoving, value); }
		}

        public override bool OnTouchEvent(MotionEvent e, MapView mapView)
        {
            base.OnTouchEvent (e, mapView);
            if (e.Action == MotionEventActions.Up)
            {
                // The map can still be moving after release, so this only starts the watch that
                // Draw carries out.
                IsMapMoving = true;
            }
            // Returning false leaves the touch unconsumed, so the map still handles the gesture.
            return false;
        }

		public override void Draw (Canvas canvas, MapView mapView, bool shadow)
		{
			base.Draw (canvas, mapView, shadow);
			if (shadow)
				return;

			if (IsMapMoving) {
				TopLeft = mapView.Projection.FromPixels (0, 0);
				// A changed corner means the map is still scrolling, so store it and check again
				// on the next draw. A release that moved nothing matches at once and fires on the
				// first draw.
				if (!TopLeft.Equals (LastTopLeft)) {
					LastTopLeft = TopLeft;
				} else {
					// Clearing the flag before raising the event means it fires once per release.
					IsMapMoving = false;
					if (MapStoppedMoving != null) {
						MapStoppedMoving (this, null);
					}
				}
			}
		}
    }
}
