using Passenger;

namespace TalraTix
{
	/// <summary>
	/// A promo code and its amount; ErrorNo 0 means the server accepted it.
	/// </summary>
	public class RideCoupon
	{
		public string CouponCode { get; set; }
		public decimal Amount { get; set; }
		public int ErrorNo { get; set; }
		public string ErrorMsg { get; set; }

		/// <summary>
		/// Asks the server about the code; an accepted code goes on the current reservation and the
		/// confirm screen is shown again.
		/// </summary>
		public async void ValidateCoupon(string pCouponCode)
		{
			CouponCode = pCouponCode;

			RideCoupon coupon = await RideService.PostAsync<RideCoupon>("Coupon", "ValidateCoupon/" + Application.MyProfile.PassengerToken, this);

			RideService.OnUiThread(coupon, coupon == null ? null : coupon.ErrorMsg, () =>
			{
				Application.MyProfile.PassengerCoupons.Add(coupon);
				Application.CurrentReservation.PromoCode = coupon.CouponCode;
				Application.CurrentReservation.CouponAmount = coupon.Amount;
				Application.DisplayStep();
			});
		}
	}
}
