using System;

using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

using Android.Graphics;

using Android.App;

using LanvoDex;

using Uri = Android.Net.Uri;
using Android.Net;
using Java.Net;
using Android.Runtime;
using Android.Locations;
using Android.Telephony;

using Android.Graphics.Drawables;

using Newtonsoft.Json;


using Android.Provider;



namespace Passenger.Utils {
	 public class MyGIFView : View {

		public MyGIFView (Context context) : base (context) {
		}

		/**
		 * Ultimately, this is the method that does all the work. It receives a call back
		 * from the framework telling it to draw on its canvas as is done by all custom
		 * views.
		 */
		protected override void OnDraw(Canvas canvas) {
			base.OnDraw(canvas);

			/*
			 * Fill the canvas with white.
			 */
			canvas.DrawColor(Color.White);
			
			/*
			 * Calculate the correct frame index and set it on the Movie.
			 */
			long now = SystemClock.UptimeMillis();
			// A start of zero marks the first draw. Every later frame is timed from this point.
			if (mMovieStart == 0) { // first time
				mMovieStart = now;
			}
			// Elapsed time wraps by the clip length, so 2500 ms into a 1000 ms clip plays frame
			// time 500. A zero duration would make this modulo throw.
			int relTime = (int)((now - mMovieStart) % mMovie.Duration());
			mMovie.SetTime(relTime);
			
			/*
			 * Draw the frame.
			 */
			mMovie.Draw(canvas, (float) (this.Width/2 - 20), (float) (this.Height/2 - 40));
			// Invalidating from inside OnDraw queues the next draw straight away, which keeps the
			// animation running as long as the view is shown.
			Invalidate();
		}

		/*
		 * Used to hold the start time to calculate the correct frame index for the GIF.
		 */
		private long mMovieStart;
		
		/*
		 * The Movie class is a Java wrapper around the native Movie calls. The
		 * Movie class provides getters to the frame count and duration.
		 */
		private global::Android.Graphics.Movie mMovie;

    }
}
