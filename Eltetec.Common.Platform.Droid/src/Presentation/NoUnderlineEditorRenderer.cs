/*
 * Renders NoUnderlineEditor as a native edit text with a transparent background, which replaces
 * the default background drawable and its underline, and with text suggestions turned off.
 */
using Android.Graphics.Drawables;
using Android.Text;
using Xamarin.Forms.Platform.Android;
using Eltetec.Common.Platform.Droid.Presentation;
using Eltetec.Common.Presentation.Components;
using EditorRenderer = Xamarin.Forms.Platform.Android.EditorRenderer;

[assembly: Xamarin.Forms.ExportRenderer(typeof(NoUnderlineEditor), typeof(NoUnderlineEditorRenderer))]
namespace Eltetec.Common.Platform.Droid.Presentation
{
    public class NoUnderlineEditorRenderer : EditorRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Editor> e)
        {
            base.OnElementChanged(e);

            // With no native control after the base call, neither change is applied.
            if (Control != null)
            {
                GradientDrawable gd = new GradientDrawable();
                gd.SetColor(Android.Graphics.Color.Transparent);

                Control.SetBackgroundDrawable(gd);
                // Passing only the no-suggestions flag as the raw input type asks the keyboard not
                // to offer suggestions.
                Control.SetRawInputType(InputTypes.TextFlagNoSuggestions);
            }
        }
    }
}
