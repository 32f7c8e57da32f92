/*
 * Scales all four sides by multiplier; Thickness is a struct passed by value, so the caller's
 * variable keeps its old sides.
 */
using Xamarin.Forms;

namespace Eltetec.Common.Helpers
{
    public static class ThicknessExtension
    {
        public static Thickness Multiply(this Thickness thickness, double multiplier)
        {
            thickness.Left *= multiplier;
            thickness.Top *= multiplier;
            thickness.Right *= multiplier;
            thickness.Bottom *= multiplier;

            return thickness;
        }
    }
}
