namespace LanvoDex.GPS
{
    public static class MapExtensions
    {
        private const double M_PI = 3.1415926535897932384626433832795;

        /// <summary>
        /// Degrees to radians, e.g. 180 becomes pi.
        /// </summary>
        public static double ToRadian(this double d)
        {
            return d * (M_PI / 180.0);
        }
        public static double ToDegree(this double r)
        {            
            return r * (180.0 / M_PI);
        }
    }
}
