/*
 * Registers a renderer for every Xamarin.Forms Switch that adds nothing to the stock Android
 * SwitchRenderer, only offering both its parameterless and its context constructor.
 */
using Android.Content;
using Xamarin.Forms.Platform.Android;
using Eltetec.Common.Platform.Droid;
using SwitchRenderer = Xamarin.Forms.Platform.Android.SwitchRenderer;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.Switch), typeof(ExtendedSwitchRenderer))]
namespace Eltetec.Common.Platform.Droid
{
    public class ExtendedSwitchRenderer : SwitchRenderer
    {
        public ExtendedSwitchRenderer()
        { }

        public ExtendedSwitchRenderer(Context context) : base(context)
        { }
    }
}
