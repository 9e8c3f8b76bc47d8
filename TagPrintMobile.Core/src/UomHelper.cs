/*
 * Converts between a length unit of micrometres (one inch is 25400), typographic points and
 * printer dots.
 */
using System;

namespace TagPrintMobile.Core
{
    public static class UomHelper
    {
        const double mmToPt = 2.834645669291339; /* 72/25.4 (conversion between PT and mm) */

        public const double OneInch = 25400.0;

        public static double UomToPoint(double value)
        {
            // Example: 25400 becomes 25.4 mm, and times 72/25.4 gives 72 points.
            return (value / 1000.0) * mmToPt;
        }

        public static double DpiToUom(double value, double dpi)
        {
            return (value / dpi) * OneInch;
        }

        public static int UomToDots(this double value, double dpi)
        {
            // Floor drops partial dots: at 203 dpi, 1000 units give 7.99, so 7 dots.
            return (int)Math.Floor((value / OneInch) * dpi);
        }
    }
}
