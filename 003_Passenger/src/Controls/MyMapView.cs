/*
 * Extends the Google Maps view so callers can learn when a touch gesture finishes. OnTouchEvent
 * logs each action, lets the base map handle it, and raises OnTouchEnded only for a finger-up
 * event that the base reports as handled.
 */
using System;
using Android.Content;
using Android.GoogleMaps;
using Android.Util;
using Android.Views;

namespace Passenger.Controls
{
	public partial class MyMapView : Android.GoogleMaps.MapView
	{
		public delegate void ProcessOnTouchEventDelegate();
		public event ProcessOnTouchEventDelegate OnTouchEnded;

		public MyMapView(Context context, string apiKey) : base (context, apiKey)
		{
		}

		public MyMapView(Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public MyMapView(Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
		{
		}

		public override bool OnTouchEvent (MotionEvent e)
		{
			var processSuperClass = true;
			var touchEnded = false;

			Application.LogIt (String.Format (Resources.GetString (Resource.String.MapTouchEvent), e.Action));
			// The subscriber check runs before the base call, so a handler added while the base
			// processes this event is not raised for this lift.
			if (e.Action == MotionEventActions.Up) {
				if (OnTouchEnded != null) {
					touchEnded = true;
				}
			}

			// If the base handler throws, the exception is swallowed and the event counts as
			// not handled, so no end-of-touch event fires for it.
			try{
				processSuperClass = base.OnTouchEvent (e);
			}
			catch(Exception) {
				processSuperClass = false;
			}

			if (processSuperClass) {
				if (OnTouchEnded != null && touchEnded) {
					OnTouchEnded ();
				}
			}

			return processSuperClass;
		}
	}
}
