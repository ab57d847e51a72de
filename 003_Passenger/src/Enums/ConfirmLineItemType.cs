/*
 * Defines int-backed codes, numbered 0 through 8, naming the kinds of confirmation line items.
 */
using System;

namespace Passenger.Enums
{
    public enum ConfirmLineItemType : int
    {
        DateTime = 0,
        Driver = 1,
        PickUp = 2,
        DropOff = 3,
        CreditCard = 4,
        Notes = 5,
        PromoCode = 6,
        ServiceTip = 7,
        Blank = 8
    }
}
