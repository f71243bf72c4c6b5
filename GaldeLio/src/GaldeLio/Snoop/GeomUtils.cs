/*
 * Converts an angle in radians to degrees, so π/2 gives 90.
 */
using System;

namespace GaldeLio.Snoop
{
    public static class GeomUtils
    {
        public static double RadiansToDegrees(double rads)
        {
            return rads * (180.0 / Math.PI);
        }
    }
}
