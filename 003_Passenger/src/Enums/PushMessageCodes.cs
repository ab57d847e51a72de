/*
 * Defines int-backed push message codes, mostly multiples of ten, with NoCarsAvail at 5.
 */
namespace Passenger.Enums
{
    public enum PushMessageCodes : int
    {
        /// <summary>
        /// NotSet is -1, so zero belongs to no member and a default PushMessageCodes value is
        /// unnamed.
        /// </summary>
        NotSet = -1,
        NoCarsAvail = 5,
        DriverEnRoute = 10,
        DriverArrived = 20,
        PassCancelled = 30,
        RideInProgress = 40,
        RideComplete = 50,
        RateRide = 60,
        ChargingCard = 70,
        NewRide = 100,
        DriverCancelled = 110,
        CardDeclined = 120
    }
}
