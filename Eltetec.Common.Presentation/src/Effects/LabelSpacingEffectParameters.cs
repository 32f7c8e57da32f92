using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Effects
{
    /// <summary>
    /// Settings read by the platform LabelSpacingEffect.
    /// </summary>
    public static class LabelSpacingEffectParameters
    {
        /// <summary>
        /// Line spacing added to a label, in device-independent units.
        /// </summary>
        public static readonly BindableProperty ExtraSpacingProperty = BindableProperty.CreateAttached("ExtraSpacing", typeof(float), typeof(LabelSpacingEffectParameters), 0f);

        public static float GetExtraSpacing(BindableObject bindable)
        {
            return (float)bindable.GetValue(ExtraSpacingProperty);
        }
    }
}
