/*
 * Defines int-backed passenger step codes, numbered consecutively from 0 through 33. Each value is
 * set explicitly, so reordering the members would not change their numbers.
 */
namespace Passenger.Enums
{
    public enum PassengerStep : int
    {
        /// <summary>
        /// NoAction is zero, which is the default value of any PassengerStep field that is never
        /// assigned.
        /// </summary>
        NoAction = 0,
        AppStartUp = 1,
        NewPassenger = 2,
        EndApp = 3,
        PromoCode = 4,
        CreditCard = 5,
        CreditCardList = 6,
        ChargeCard = 7,
        ChargeApproved = 8,
        SelectDriver = 9,
        SelectDriverMap = 10,
        PickUpAddress = 11,
        DropOffAddress = 12,
        ConfirmPickUp = 13,
        ChangeDriver = 14,
        PickUpNotes = 15,
        Login = 16,
        NoCarsAvail = 17,
        OnLaunchNoCarsAvail = 18,
        DriverEnRoute = 19,
        RateRide = 20,
        RatingSubmitted = 21,
        RequestRide = 22,
        Splash = 23,
        DriverCancelled = 24,
        Tour = 25,
        TourSelectDriverMap = 26,
        Profile = 27,
        Feedback = 28,
        CardDeclined = 29,
        AdminMenu = 30,
        MapTeldaTiaDrivers = 31,
        ReferDriver = 32,
        /// <summary>
        /// PricingInfo holds the highest value, 33.
        /// </summary>
        PricingInfo = 33
    }
}
