/*
 * Holds one tour card's image resource, title and message, and fills a card view by setting its
 * image and sizing its border layout to the screen width.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using Passenger.Views;
using LanvoDex;

namespace Passenger.Utils
{
    public class TourItem : IViewFillable
    {
        public TourCard TourCardView { get; set; }

        public void FillView(View v)
        {
            GC.Collect();

            try
            {
                LinearLayout g = v.FindViewById<LinearLayout>(Resource.Id.border);

                ImageView i = v.FindViewById<ImageView>(Resource.Id.tourCardImage);
                i.SetImageResource(ImageID);

                // For example, a 1080-pixel-wide screen gives a border 1000 pixels wide.
                g.LayoutParameters.Width = AppInfo.MyMetrics.WidthPixels - 80;
            }
            catch (Exception ex)
            {
                // A failure, such as a view id that is not found, is logged by its message and
                // swallowed, so the card may be left partly filled.
                Application.LogIt(ex.Message);
            }
        }

        public int ImageID { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
    }


}
