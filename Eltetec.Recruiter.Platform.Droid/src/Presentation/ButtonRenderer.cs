/*
 * Registers a renderer for Xamarin.Forms Button that adds nothing to the stock Android one, so all
 * of its behaviour comes from the base class.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Xamarin.Forms.Button), typeof(Eltetec.Recruiter.Platform.Droid.Presentation.ButtonRenderer))]
namespace Eltetec.Recruiter.Platform.Droid.Presentation
{
    public class ButtonRenderer : Xamarin.Forms.Platform.Android.ButtonRenderer
    {

    }
}
