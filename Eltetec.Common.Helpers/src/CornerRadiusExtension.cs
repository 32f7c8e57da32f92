/*
 * Scales every corner of a CornerRadius by one factor and returns a new value; for example,
 * corners 4, 4, 8, 8 times 1.5 give 6, 6, 12, 12.
 */
using Xamarin.Forms;

namespace Eltetec.Common.Helpers
{
    public static class CornerRadiusExtension
    {
        public static CornerRadius Multiply(this CornerRadius radius, double multiplier)
        {
            var bottomLeft = radius.BottomLeft * multiplier;
            var bottomRight = radius.BottomRight * multiplier;
            var topLeft = radius.TopLeft * multiplier;
            var topRight = radius.TopRight * multiplier;


            return new CornerRadius(topLeft, topRight, bottomLeft, bottomRight);
        }
    }
}
