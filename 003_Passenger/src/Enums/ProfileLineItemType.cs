/*
 * Defines thirteen int-backed profile line item kinds, numbered 0 through 12.
 */
namespace Passenger.Enums
{
    public enum ProfileLineItemType : int
    {
        Name = 0, 
        Mobile = 1,
        Email = 2,
        ChangePassword = 3,
        MyCard = 4,
        Support = 5,
        Tour = 6,
        AdminMenu = 7,
        /// <summary>
        /// Several names here match PassengerStep members but have different numbers, such as Tour,
        /// which is 6 here and 25 there.
        /// </summary>
        MapTeldaTiaDrivers = 8,
        ReferDriver = 9,
        RateApp = 10,
        AccountPhoneNo = 11,
        PricingInfo = 12
    }
}
