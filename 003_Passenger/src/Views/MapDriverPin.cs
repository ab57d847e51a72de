/*
 * Renders a driver's map pin as a single Drawable. The constructor inflates the pin layout and
 * finds its background container and photo view. GetAsDrawable picks a background from the
 * driver's favorite or referred status or star rating, then loads the driver thumbnail through
 * ImageManager with a fallback image. ConvertToDrawable lays the view out at fixed bounds and
 * snapshots it into a bitmap.
 */
using Android.Content;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using System;
using System.Linq;
using BugSense;

using LanvoDex;
using Passenger.Utils;
using Passenger.Enums;

namespace Passenger.Views
{
	public class MapDriverPin
	{
		Activity context;
		TalraTix.RideDriver Driver;
		protected LinearLayout llDriverPin;
		protected ImageView imgDriver;
	
		protected View MyView;
		ImageManager im;

		public MapDriverPin(TalraTix.RideDriver pDriver)
		{
			context = Application.MyApplication;
			Driver = pDriver;
			Initialize();
		}

		public Drawable GetAsDrawable()
		{
			Drawable ans = null;

			try
			{
				// set background
				llDriverPin.SetBackgroundResource(getPin(Driver));

				// Fallback image passed to ImageManager, replaced by a different resource when the
				// thumbnail has no URL.
				int defaultPicID = 2130837666;

				// Picture is made non-null so Thumbnail can fall back to it and both can be read
				// below without further null checks.
				if (Driver.Picture == null)
					Driver.Picture = new TalraTix.RideImage();

				if (Driver.Thumbnail == null && Driver.Picture != null)
					Driver.Thumbnail = Driver.Picture;

				if (StringUtils.IsNullOrEmpty(Driver.Thumbnail.PictureURL))
				{
					defaultPicID = 2130837714;
				}

				imgDriver.SetImageBitmap(null);

				im = new ImageManager(imgDriver, ImageView.ScaleType.FitXy);

				// The thumbnail's modification date is used, else the picture's. For driver 7 with
				// date "d" the request string is "?driverID=7&m=d", with "&style=fav" appended for
				// favorite or referred drivers.
				string mod = Driver.Thumbnail.PictureModifiedDate;

				if (StringUtils.IsNullOrEmpty(mod))
				{
					mod = Driver.Picture.PictureModifiedDate;
				}

				string url = string.Format("?driverID={0}&m={1}", Driver.DriverID, mod);

				if (Driver.Favorite || Driver.Referred)
					url += "&style=fav";

				BitmapDrawable bd = im.GetImage(url, Driver.Thumbnail.PictureURL, imgDriver.Resources.GetDrawable(defaultPicID));
				ans = ConvertToDrawable(bd);
			}
			catch (Exception)
			{
			}

			// Any exception above leaves ans null, so callers must handle a null drawable.
			return ans;
		}

		private Drawable ConvertToDrawable(BitmapDrawable d)
		{
			// Small screens get fixed pixel bounds; otherwise bounds scale with density, e.g.
			// density 2 gives a 366x588 view.
			if (AppInfo.IsSmallScreen())
			{
				MyView.Layout(0, 0, 73, 118);
				imgDriver.Layout(4, 20, 69, 87);
			}
			else
			{
				MyView.Layout(0, 0, Convert.ToInt32(183 * AppInfo.ScreenDensity), Convert.ToInt32(294 * AppInfo.ScreenDensity));
				imgDriver.Layout(Convert.ToInt32(6 * AppInfo.ScreenDensity), Convert.ToInt32(46 * AppInfo.ScreenDensity)
						                , Convert.ToInt32(176 * AppInfo.ScreenDensity), Convert.ToInt32(217 * AppInfo.ScreenDensity));

			}

			imgDriver.SetImageDrawable(d);
			imgDriver.SetScaleType(ImageView.ScaleType.Center);

			// The drawing cache captures the laid-out view, so the returned BitmapDrawable is a
			// snapshot of the whole pin.
			MyView.DrawingCacheEnabled = true;
			MyView.BuildDrawingCache();
		
			return new BitmapDrawable(MyView.GetDrawingCache(false));
		}

		private static int getPin(TalraTix.RideDriver driver)
		{
			// Favorite or referred drivers get the last entry of the rating table; others index it
			// by StarRating, which must lie within the table's range.
			int pinID = MyImageResourceIDs.DriverPinRatingID.Last();

			if (!driver.Favorite && !driver.Referred)
			{
				pinID = MyImageResourceIDs.DriverPinRatingID[driver.StarRating];
			}

			return pinID;
		}
		private void Initialize()
		{
			LayoutInflater inflater = LayoutInflater.From(context);
			MyView = inflater.Inflate(Resource.Layout.mapPin, null);

			// Measured at exactly 61x98 here; ConvertToDrawable later sets the final bounds with
			// explicit Layout calls.
			MyView.Measure(View.MeasureSpec.MakeMeasureSpec(61, MeasureSpecMode.Exactly), View.MeasureSpec.MakeMeasureSpec(98, MeasureSpecMode.Exactly));

			llDriverPin = MyView.FindViewById<LinearLayout>(Resource.Id.llDriverPin);
			imgDriver = MyView.FindViewById<ImageView>(Resource.Id.imgDriver);
		}

	}
}
