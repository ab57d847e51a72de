/*
 * Holds the image, text and layout views of a tour card and its root view; no code here assigns
 * these fields.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.App;
using LanvoDex;

namespace Passenger.Views
{
	public class TourCard
	{
		protected ImageView imgLargeButton;
		protected ImageView imgCardFrame;
		protected ImageView imgPassenger;
		protected TextView lblTitle;
		protected TextView lblMessage;
		protected LinearLayout llCardDisplay;

		static LayoutInflater _inflater;
		public View TourCardView;
	}
}
