/*
 * Gives a Forms button a separate text colour while it is disabled, by replacing the native
 * Android button's text colour with a two-state colour list built from the element's TextColor and
 * its disabled text colour. Both colours are read once, when the effect attaches.
 */
using Android.Content.Res;
using Android.Widget;
using Eltetec.Common.Platform.Droid.Effects;
using Eltetec.Common.Presentation.Components;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportEffect(typeof(DisabledTextColorEffectImplementation), nameof(DisabledTextColorEffect))]
namespace Eltetec.Common.Platform.Droid.Effects
{
    public class DisabledTextColorEffectImplementation : PlatformEffect
    {
        protected override void OnAttached()
        {
            // Any other pairing of control and element is left unchanged.
            if (Control is Android.Widget.Button androidButton && Element is Xamarin.Forms.Button formsButton)
            {
                // The negated StateEnabled entry matches a view that is not enabled; each state
                // row lines up by index with the colours below.
                var states = new[]
                             {
                                 new[] { global::Android.Resource.Attribute.StateEnabled }, // Default
                                 new[] { -global::Android.Resource.Attribute.StateEnabled } // Disabled
                             };

                var colours = new[]
                              {
                                  (int)formsButton.TextColor.ToAndroid(),
                                  (int)formsButton.GetDisabledTextColor().ToAndroid()
                              };

                androidButton.SetTextColor(new ColorStateList(states, colours));
            }
        }

        protected override void OnDetached()
        {
            // Nothing to do here
        }
    }
}
