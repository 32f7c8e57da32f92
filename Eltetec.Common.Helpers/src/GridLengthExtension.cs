/*
 * Scales a GridLength's value while keeping its unit type; for example, 2* times 1.5 gives 3*.
 */
using Xamarin.Forms;

namespace Eltetec.Common.Helpers
{
    public static class GridLengthExtension
    {
        public static GridLength Multiply(this GridLength gridLength, double multiplier)
        {
            var value = gridLength.Value * multiplier;
            return new GridLength(value, gridLength.GridUnitType);
        }
    }
}
