/*
 * Extension methods converting a double between degrees and radians; 180.0.ToRadian() returns π.
 */
namespace LanvoDex.GPS
{
    public static class MapExtensions
    {
        public static double ToRadian(this double d)
        {
            return d * (System.Math.PI / 180.0);
        }
        public static double ToDegree(this double r)
        {            
            return r * (180.0 / System.Math.PI);
        }
    }
}
