/*
 * Adds a configurable extra line spacing to a label's native TextView, on attach and again
 * whenever the element's ExtraSpacing property changes. The TextView's original spacing is
 * remembered on first use, so each new value replaces the previous extra instead of adding to it.
 * Failures are logged and rethrown.
 */
using System;
using Eltetec.Common.Helpers;
using Eltetec.Common.Platform.Droid.Effects;
using Android.Widget;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ResolutionGroupName("Recruiter")]
[assembly: ExportEffect(typeof(LabelSpacingEffect), nameof(LabelSpacingEffect))]
namespace Eltetec.Common.Platform.Droid.Effects
{
    public class LabelSpacingEffect : PlatformEffect
    {
        // The TextView's own line spacing, read before the first change, that ExtraSpacing adds to.
        private float? baseSpacing;

        protected override void OnAttached()
        {
            try
            {
                SetSpacing();
            }
            catch (Exception ex)
            {
                Logger.Debug("Cannot set property on attached control. Error: " + ex.Message);
                throw;
            }
        }

        protected override void OnDetached()
        {
            // no-op
        }

        protected override void OnElementPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
        {
            base.OnElementPropertyChanged(args);

            if (args.PropertyName == "ExtraSpacing")
            {
                try
                {
                    SetSpacing();
                }
                catch (Exception ex)
                {
                    Logger.Debug("Cannot set property on attached control. Error: " + ex.Message);
                    throw;
                }
            }
        }

        private void SetSpacing()
        {
            // ExtraSpacing is scaled by screen density to pixels: a value of 3 at density 2.0
            // gives 6.
            var extraSpacing = Eltetec.Common.Presentation.Effects.LabelSpacingEffectParameters.GetExtraSpacing(Element) * Control.Resources.DisplayMetrics.Density;

            var nativeLabel = (TextView)Control;
            if (nativeLabel != null)
            {
                // Read only once: with a base of 0 at density 2.0, changing ExtraSpacing from 3 to
                // 5 sets 10 pixels, not 16.
                baseSpacing = baseSpacing ?? nativeLabel.LineSpacingExtra;
                float accentedSpacing = baseSpacing.Value + extraSpacing;
                // SetLineSpacing sets the multiplier too, so the current one is read back to keep
                // it.
                float mult = nativeLabel.LineSpacingMultiplier;
                nativeLabel.SetLineSpacing(accentedSpacing, mult);
            }
        }
    }
}
