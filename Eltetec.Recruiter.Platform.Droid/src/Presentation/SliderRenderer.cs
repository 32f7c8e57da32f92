using Android.Views;
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Widget;

[assembly: ExportRenderer(typeof(Slider), typeof(Eltetec.Recruiter.Platform.Droid.Presentation.SliderRenderer))]
namespace Eltetec.Recruiter.Platform.Droid.Presentation
{
    /// <summary>
    /// Marks the Slider as being dragged by the user while a finger is down.
    /// </summary>
    public class SliderRenderer : Xamarin.Forms.Platform.Android.SliderRenderer
    {
        /// <summary>
        /// Attached property on Slider, so shared code can read it without a custom Slider type.
        /// </summary>
        public static readonly BindableProperty ManualChangingProperty = BindableProperty.Create("ManualChanging", typeof(bool), typeof(Slider), false, BindingMode.OneWay);

        public SliderRenderer(Context context) : base(context)
        { }

        protected override void OnElementChanged(ElementChangedEventArgs<Slider> e)
        {
            base.OnElementChanged(e);

            // The base creates the seek bar with the first element, so the handler is added once,
            // then; it marks whichever Slider the renderer shows when touched.
            if (Control != null && e.OldElement == null)
            {
                Control.Touch += delegate (object sender, Android.Views.View.TouchEventArgs arg)
                {
                    if (arg.Event.Action == MotionEventActions.Down)
                    {
                        Element.SetValue(ManualChangingProperty, true);
                    }
                    // A drag that a scrolling parent takes over ends in Cancel, not Up.
                    else if (arg.Event.Action == MotionEventActions.Up || arg.Event.Action == MotionEventActions.Cancel)
                    { 
                        Element.SetValue(ManualChangingProperty, false);
                    }
                    // Left unhandled so the native seek bar still moves the thumb.
                    arg.Handled = false;
                };
            }
        }
    }
}
