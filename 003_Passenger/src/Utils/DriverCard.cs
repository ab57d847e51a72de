using Android.Views;
using Android.Widget;

namespace Passenger.Utils
{
	/// <summary>
	/// The views of one card in the driver gallery, inflated from the drivercard layout.
	/// </summary>
	public class DriverCard
	{
		/// <summary>
		/// Public fields, all pointing into DriverCardView, so callers fill the card directly.
		/// </summary>
		public View DriverCardView;
		public View cardLayout;
		public Button cardButton;
		public TextView nameText;
		public TextView fleetText;
		public TextView serviceTypeText;
		public TextView baseRateText;
		public TextView textView14;
		public TextView likesText;
		public TextView replyText;
		public TextView maxPassengersText;
		public ImageView profileImage;
		public ImageView redDigitLeft;
		public ImageView redDigitRight;
		public View colon;
		public View minutesDisplay;

		public DriverCard()
		{
			// Inflated with no parent, so the caller must add DriverCardView to a container; the
			// root's layout params apply only then.
			DriverCardView = LayoutInflater.From(Application.MyApplication).Inflate(Resource.Layout.drivercard, null);
			// FindViewById gives null for an id the layout lacks, so any field may be null if
			// drivercard changes.
			cardLayout = DriverCardView.FindViewById(Resource.Id.cardLayout);
			cardButton = DriverCardView.FindViewById<Button>(Resource.Id.cardButton);
			nameText = DriverCardView.FindViewById<TextView>(Resource.Id.nameText);
			fleetText = DriverCardView.FindViewById<TextView>(Resource.Id.fleetText);
			serviceTypeText = DriverCardView.FindViewById<TextView>(Resource.Id.serviceTypeText);
			baseRateText = DriverCardView.FindViewById<TextView>(Resource.Id.baseRateText);
			textView14 = DriverCardView.FindViewById<TextView>(Resource.Id.textView14);
			likesText = DriverCardView.FindViewById<TextView>(Resource.Id.likesText);
			replyText = DriverCardView.FindViewById<TextView>(Resource.Id.replyText);
			maxPassengersText = DriverCardView.FindViewById<TextView>(Resource.Id.maxPassengersText);
			profileImage = DriverCardView.FindViewById<ImageView>(Resource.Id.profileImage);
			redDigitLeft = DriverCardView.FindViewById<ImageView>(Resource.Id.redDigitLeft);
			redDigitRight = DriverCardView.FindViewById<ImageView>(Resource.Id.redDigitRight);
			colon = DriverCardView.FindViewById(Resource.Id.colon);
			minutesDisplay = DriverCardView.FindViewById(Resource.Id.minutesDisplay);
		}
	}
}
