/*
 * A map balloon for OverlayItem markers, made of a title and a snippet text view stacked
 * vertically inside a frame layout. SetData makes the balloon visible and fills it from the item
 * or from an override message. Tapping the balloon hides it.
 */
using System;
using Android.Content;
using Android.GoogleMaps;
using Android.Views;
using Android.Widget;
using LanvoDex;
using Android.Graphics;

namespace Passenger.Views
{
	public class BalloonOverlayView<T> : FrameLayout where T : OverlayItem
	{
		LinearLayout layout;
		TextView title;
		TextView snippet;

		/// <summary>
		/// pBalloonBottomOffset lifts the balloon above the marker it points at; tapping the
		/// balloon hides it.
		/// </summary>
		public BalloonOverlayView (Context context, int pBalloonBottomOffset) : base (context)
		{
			SetPadding (10, 0, 10, pBalloonBottomOffset);
			layout = new LinearLayout (context);
			layout.Orientation = Orientation.Vertical;
			title = new TextView (context);
			snippet = new TextView (context);
			layout.AddView (title);
			layout.AddView (snippet);
			layout.Click += ClickHandler;
			AddView (layout);
		}

		void ClickHandler (object c, EventArgs e)
		{
			// Only the inner layout is hidden and the frame stays in place, so the next SetData
			// call shows the balloon again.
			layout.Visibility = ViewStates.Gone;
		}

		public void SetData (T item)
		{
			SetData (item, null);
		}

		public void SetData (T item, string pMsg)
		{
			layout.Visibility = ViewStates.Visible;

			// A non-empty pMsg replaces the item's text: it goes into the title and the snippet is
			// hidden. Otherwise a null title or snippet hides that line instead of showing it
			// empty.
			if (StringUtils.IsNullOrEmpty (pMsg)) {
				if (item.Title != null) {
					title.Visibility = ViewStates.Visible;
					title.Text = item.Title;
				} else {
					title.Visibility = ViewStates.Gone;
				}

				if (item.Snippet != null) {
					snippet.Visibility = ViewStates.Visible;
					snippet.Text = item.Snippet;
				} else {
					snippet.Visibility = ViewStates.Gone;
				}
			} else {
				title.Visibility = ViewStates.Visible;
				title.Text = pMsg;
				snippet.Visibility = ViewStates.Gone;
			}
		}  

	}
}
