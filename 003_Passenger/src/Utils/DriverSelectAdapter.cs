/*
 * Builds the rows for the passenger app's driver-choice list and its place-suggestion list.
 * DriverSelectAdapter hands a list of RideDriver objects to an Android list. GetView reuses or
 * creates each driver's card, then fills in the name, rates, ratings, passenger limit and picture,
 * and starts a background thread to work out driving time when it is missing. UpdateTimeDisplay
 * and ShowRemainingTimeImages post their view changes to the UI thread, so both can be called from
 * that background thread. Tapping a card turns the driver JSON kept in the button Tag into the
 * static SelectedDriver, records that driver on the current reservation and moves the passenger to
 * the next step. GooglePlacesItem joins a prediction's terms into one line of text for a place
 * row.
 */
using System;
using System.Linq;
using Android.Widget;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Graphics;
using System.Collections.Generic;
using Android.OS;
using TalraTix;
using Newtonsoft.Json;
using LanvoDex;
using LanvoDex.GPS;

namespace Passenger.Utils
{
	public class DriverSelectAdapter : BaseAdapter
	{
		Context mContext;
		List<RideDriver> mDriverList;
		/// <summary>
		/// Static, so all adapter instances share the last tapped driver. It comes from the JSON
		/// stored when the card was first made, so values GetView fills in later on that first
		/// pass, such as defaults or MinsAway, are not in it.
		/// </summary>
		public static RideDriver SelectedDriver;

		public DriverSelectAdapter(Context c, List<RideDriver> pDriverList)
		{
			mContext = c;
			mDriverList = pDriverList;
		}

		public override int Count {
			get { return mDriverList.Count; }
		}

		public override Java.Lang.Object GetItem(int position)
		{
			// Items are not exposed as Java objects; GetItemId gives each row's DriverID instead.
			return null;
		}

		public override long GetItemId(int position)
		{
			return mDriverList [position].DriverID;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			RideDriver driver = this.mDriverList [position];
			var driverCard = driver.DriverCardView;
			// A recycled view is reused only when it is this driver's own card; the click handler and
			// serialized driver Tag are set only when the driver has no card yet.
			if (convertView == null || convertView != driverCard?.DriverCardView) {
				if (driverCard == null) {
					driverCard = new DriverCard ();
					driver.DriverCardView = driverCard;
					driverCard.cardButton.Tag = JsonConvert.SerializeObject (driver);
					driverCard.cardButton.Click += DriverSelect;
				}
				// The driver's own card root is returned, so each driver keeps one view object
				// across scrolls.
				convertView = driverCard.DriverCardView;
			}
			driverCard.nameText.Text = driver.DriverName;
			if (driver.IsFleet) {
				driverCard.cardButton.SetBackgroundResource (Resource.Drawable.companylinefinished);
			} else {
				driverCard.cardButton.SetBackgroundResource (Resource.Drawable.individuallinefinished);
			}
			int defaultImage = Resource.Drawable.defaultdriver;
			// The fallback image changes only when there is no picture URL: fleet drivers get the
			// company icon and others the generic user. Otherwise defaultdriver stays as the
			// placeholder.
			if (StringUtils.IsNullOrEmpty (mDriverList [position].Picture.PictureURL)) {
				defaultImage = driver.IsFleet ? Resource.Drawable.companyloginuser : Resource.Drawable.loginuser;
			}
			// The cache file name joins the driver ID and the picture's modified date, so driver
			// 42 with modified date D gives "42_D.jpeg". A changed picture therefore gets a new
			// file.
			string imageFile = string.Format ("{0}_{1}.jpeg", driver.DriverID, driver.Picture.PictureModifiedDate);
			// Clearing the image first keeps the previous picture from showing while the new one
			// loads.
			driverCard.profileImage.SetImageBitmap (null);
			var imageManager = new ImageManager (driverCard.profileImage, Android.Widget.ImageView.ScaleType.Matrix);
			imageManager.GetImage (imageFile, driver.Picture.PictureURL, driverCard.profileImage.Resources.GetDrawable (defaultImage));
			// If both rates are zero, the rate line is hidden. If only the base rate is zero, the
			// line shows the mileage rate alone. Otherwise it shows the base rate and adds the
			// mileage rate when that is non-zero.
			if (driver.BaseRate == 0 && driver.MileageRate == 0) {
				driverCard.baseRateText.Visibility = ViewStates.Gone;
			} else if (driver.BaseRate == 0) {
				driverCard.baseRateText.Text = string.Format (mContext.GetString (Resource.String.mileage_only_text), driver.MileageRate.ToString (mContext.GetString (Resource.String.money)));
			} else {
				driverCard.baseRateText.Text = string.Format (mContext.GetString (Resource.String.base_rate_text), driver.BaseRate.ToString (mContext.GetString (Resource.String.money)));
				if (driver.MileageRate != 0) {
					driverCard.baseRateText.Text += string.Format (mContext.GetString (Resource.String.mileage_rate_text), driver.MileageRate.ToString (mContext.GetString (Resource.String.money)));
				}
			}
			driverCard.fleetText.Text = driver.Fleet;
			driverCard.serviceTypeText.Text = string.Format (mContext.GetString (Resource.String.service_type_text), driver.ServiceType);
			// A zero like percent is shown as 100% with one like. The reply default applies only
			// when both the percent and the count are zero. These values are written back into the
			// driver.
			if (driver.LikePercent == 0) {
				driver.LikePercent = 100;
				driver.LikesCount = 1;
			}
			if (driver.ReplyPercent == 0 && driver.ReplyCount == 0) {
				driver.ReplyPercent = 100;
				driver.ReplyCount = 1;
			}
			driverCard.textView14.Text = string.Format (mContext.GetString (Resource.String.passenger_text), driver.LikePercent.ToString (mContext.GetString (Resource.String.integer)));
			driverCard.likesText.Text = string.Format (mContext.GetString (Resource.String.likes_text), driver.LikesCount.ToString (mContext.GetString (Resource.String.money2)));
			driverCard.replyText.Text = string.Format (mContext.GetString (Resource.String.reply_text), driver.ReplyPercent.ToString (mContext.GetString (Resource.String.integer)));
			// A zero passenger limit is shown as 4 and stored on the driver.
			if (driver.MaxPassengers == 0) {
				driver.MaxPassengers = 4;
			}
			driverCard.maxPassengersText.Text = driver.MaxPassengers.ToString (mContext.GetString (Resource.String.integer));
			if (StringUtils.IsNullOrEmpty (driver.MinsAway)) {
				Coordinate start = new Coordinate (Application.CurrentAddress.Latitude, Application.CurrentAddress.Longitude);
				Coordinate end = new Coordinate (driver.GPS.Latitude, driver.GPS.Longitude);
				// The driving time from the current address to the driver's GPS point is rounded
				// to whole minutes. It is stored in MinsAway and the display is refreshed;
				// meanwhile the call below shows the current state.
				new System.Threading.Thread (delegate() {
					var distance = MapHelper.DrivingDistance (start, end);
					driver.MinsAway = distance.TravelTime.ToString("0");
					UpdateTimeDisplay (driver, driverCard);
				}).Start ();
			}
			UpdateTimeDisplay (driver, driverCard);
			// The card is 80 pixels narrower than the screen.
			driverCard.cardLayout.LayoutParameters.Width = AppInfo.MyMetrics.WidthPixels - 80;
			return convertView;
		}

		private static void UpdateTimeDisplay (RideDriver d, DriverCard c)
		{
			// The clock and minutes images stay in place when no digits are known.
			int resNumber1 = Resource.Drawable.clock2;
			int resNumber2 = Resource.Drawable.mins;
			List<string> Settings = d.GPS.Settings;

			// When the GPS settings have a "NoETA" entry, the ETA digits, colon and minutes label
			// are all hidden.
			if (Settings.FirstOrDefault (c1 => c1.Equals ("NoETA")) != null) {
				ShowRemainingTimeImages (c, true);
			} else if (!StringUtils.IsNullOrEmpty (d.MinsAway)) {
				ShowRemainingTimeImages (c, false);
				// A value of exactly 100 keeps the default images, and values above 99 are capped
				// at 99. The value is padded to two digits, so "7" becomes "07", which gives table
				// indexes 1 and 8 after the +1 offset.
				if (Convert.ToInt32(d.MinsAway) != 100) {
					if (Convert.ToInt32(d.MinsAway) > 99) {
						d.MinsAway = "99";
					}
					d.MinsAway = d.MinsAway.PadLeft (2, '0');
					resNumber1 = MyImageResourceIDs.NumbersImageResourceID[Convert.ToInt32(StringUtils.Left (d.MinsAway, 1))+1];
					resNumber2 = MyImageResourceIDs.NumbersImageResourceID[Convert.ToInt32(StringUtils.Right(d.MinsAway, 1))+1];
				}
			}
			Application.MyApplication.RunOnUiThread (() => {
				c.redDigitLeft.SetImageResource(resNumber1);
				c.redDigitRight.SetImageResource(resNumber2);
			});
		}

		private static void ShowRemainingTimeImages (DriverCard c, bool pHide)
		{
			Application.MyApplication.RunOnUiThread (() => {
				c.colon.Visibility = pHide ? ViewStates.Gone : ViewStates.Visible;
				c.redDigitLeft.Visibility = pHide ? ViewStates.Gone : ViewStates.Visible;
				c.redDigitRight.Visibility = pHide ? ViewStates.Gone : ViewStates.Visible;
				c.minutesDisplay.Visibility = pHide ? ViewStates.Gone : ViewStates.Visible;
			});
		}

		void DriverSelect (object sender, EventArgs e)
		{
			// The Tag holds the driver JSON set in GetView.
			Button b = sender as Button;
			b.PerformHapticFeedback (Android.Views.FeedbackConstants.KeyboardTap, Android.Views.FeedbackFlags.IgnoreGlobalSetting);
			string driverString = b.Tag.ToString ();
			SelectedDriver = JsonConvert.DeserializeObject<RideDriver> (driverString);
			if (Application.CurrentReservation == null) {
				Application.CurrentReservation = new RideReservation ();
			}
			Application.CurrentReservation.DriverID = SelectedDriver.DriverID;
			Application.CurrentReservation.Driver.DriverName = SelectedDriver.DriverName;
			// With no route addresses the next step is choosing on the map; otherwise it is
			// confirming pick-up. ProcessStep then acts on that step.
			if (Application.CurrentReservation.RouteAddresses == null || Application.CurrentReservation.RouteAddresses.Count == 0) {
				AppInfo.CurrentStep = Enums.PassengerStep.SelectDriverMap;
			} else {
				AppInfo.CurrentStep = Enums.PassengerStep.ConfirmPickUp;
			}
			Application.ProcessStep (true);
		}
	}

	public class GooglePlacesItem  : IViewFillable
	{
		public GooglePlaces.Predictions Prediction;
		string main_text;

		public GooglePlacesItem ()
		{
			main_text = "";
		}

		public GooglePlacesItem (GooglePlaces.Predictions pPrediction)
		{
			Prediction = pPrediction;
			// Terms are joined with ", ", so the terms "Main St" and "Springfield" become "Main
			// St, Springfield".
			main_text = string.Join (", ", pPrediction.terms.Select (t => t.value));
		}

		#region IViewFillable implementation

		public void FillView (Android.Views.View v)
		{
			TextView t = v.FindViewById<TextView> (Resource.Id.placeTextView);
			t.Text = main_text;
		}

		#endregion

		public void GetPlaceDetails ()
		{
		}
	}
}
