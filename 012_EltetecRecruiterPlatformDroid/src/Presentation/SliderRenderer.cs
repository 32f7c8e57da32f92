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

            if (Control != null)
            {
                Control.Touch += delegate (object sender, Android.Views.View.TouchEventArgs arg)
                {
                    if (arg.Event.Action == MotionEventActions.Down)
                    {
                        e.NewElement.SetValue(ManualChangingProperty, true);
                    }
                    else if (arg.Event.Action == MotionEventActions.Up)
                    { 
                        e.NewElement.SetValue(ManualChangingProperty, false);
                    }
                    // Left unhandled so the native seek bar still moves the thumb.
                    arg.Handled = false;
                };
            }
        }
    }
}
