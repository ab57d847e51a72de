namespace LanvoDex.Passenger.Enums
{
    /// <summary>
    /// Reservation states the passenger app reports to the ride server.
    /// </summary>
    public enum ReservationStatus
    {
        STARTED
    }
}
