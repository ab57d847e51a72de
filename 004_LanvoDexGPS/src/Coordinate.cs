/*
 * Holds a latitude and longitude as decimals. Each is clamped on assignment to ±90 and ±180, and
 * the parameterized constructor goes through the same setters, so it clamps too. The values are
 * handed out as doubles for MapHelper.Distance or multiplied by one million. The accuracy fields
 * are plain public values with no checks. DrivingDistance is the plain result that MapHelper's
 * routing calls fill.
 */
namespace LanvoDex.GPS
{
    /// <summary>
    /// Latitude Longitude
    /// </summary>
    public class Coordinate
    {
        private decimal mLatitude;
        private decimal mLongitude;

        public double HorizontalAccuracy;
        public double VerticalAccuracy;

        public Coordinate() { }

        public Coordinate(decimal pLatitude, decimal pLongitude)
        {
            Latitude= pLatitude;
            Longitude= pLongitude;
        }

        public decimal Latitude
        {
            get { return mLatitude; }
            set
            {
                // Out-of-range input is clamped rather than rejected: 95 is stored as 90 and -120
                // as -90.
                if (value > 90)
                {
                    value = 90;
                }
                if (value < -90)
                {
                    value = -90;
                }

                mLatitude = value;
            }
        }

        public decimal Longitude
        {
            get { return mLongitude; }
            set
            {
                if (value > 180)
                {
                    value = 180;
                }
                if (value < -180)
                {
                    value = -180;
                }

                mLongitude = value;
            }
        }

        public double LatitudeAsDouble { get { return (double)mLatitude; } }
        public double LongitudeAsDouble { get { return (double)mLongitude; } }

        /// <summary>
        /// The result stays decimal with no rounding: 12.345678 gives 12345678.000000.
        /// </summary>
        public decimal LatitudeE6 { get { return mLatitude * 1E6m; } }
        public decimal LongitudeE6 { get { return mLongitude * 1E6m; } }

    }

    public class DrivingDistance
    {
        public string PickUpAddress;
        public string DropOffAddress;
        /// <summary>
        /// MapHelper fills Distance in miles and TravelTime in minutes.
        /// </summary>
        public decimal Distance;
        public decimal TravelTime;
    }
}
