/*
 * Turns an EasingFlags value into the Xamarin.Forms Easing of the same name.
 */
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Animations
{
    public static class EasingHelper
    {
        public enum EasingFlags
        {
            BounceIn,
            BounceOut,
            CubicIn,
            CubicInOut,
            CubicOut,
            Linear,
            SinIn,
            SinInOut,
            SinOut,
            SpringIn,
            SpringOut
        }

        public static Easing EasingFlagsToEasing(EasingFlags flag)
        {
            // GetField looks up the static Easing field by the member's name, so CubicOut yields
            // Easing.CubicOut; each enum member must match a field name exactly.
            return (Easing)typeof(Easing)
                .GetField(flag.ToString())
                .GetValue(null);
        }
    }
}
