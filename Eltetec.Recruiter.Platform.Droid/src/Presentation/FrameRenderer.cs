/*
 * Registers a renderer for Frame that adds nothing to the stock Android one, so every Frame draws
 * exactly as the base renderer does.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Frame), typeof(Eltetec.Recruiter.Platform.Droid.Presentation.FrameRenderer))]
namespace Eltetec.Recruiter.Platform.Droid.Presentation
{
    public class FrameRenderer : Xamarin.Forms.Platform.Android.FrameRenderer
    {

    }
}
