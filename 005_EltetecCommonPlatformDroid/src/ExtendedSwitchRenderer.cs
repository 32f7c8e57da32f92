using Android.Content;
using Xamarin.Forms.Platform.Android;
using SwitchRenderer = Xamarin.Forms.Platform.Android.SwitchRenderer;

namespace Eltetec.Common.Platform.Droid
{
    /// <summary>
    /// Adds nothing to SwitchRenderer, but keeps both the parameterless and context constructors of
    /// the base.
    /// </summary>
    public class ExtendedSwitchRenderer : SwitchRenderer
    {
        public ExtendedSwitchRenderer()
        { }

        public ExtendedSwitchRenderer(Context context) : base(context)
        { }
    }
}
