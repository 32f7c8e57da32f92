/*
 * Forwards the raw touch stream of a GestureScrollView to its OnTouchBegan, OnTouchMoved and
 * OnTouchEnded methods, then lets the base scroll view handle the same event so scrolling still
 * works.
 */
using Android.Content;
using Android.Views;
using Eltetec.Common.Platform.Droid.Renderers;
using Eltetec.Common.Presentation.Components;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(GestureScrollView), typeof(GestureScrollViewRenderer))]
namespace Eltetec.Common.Platform.Droid.Renderers
{
    public class GestureScrollViewRenderer : ScrollViewRenderer
    {
        public GestureScrollViewRenderer(Context context) : base(context)
        {
        }

        public override bool OnTouchEvent(MotionEvent ev)
        {
            // Raw coordinates are screen pixels; dividing by density gives device-independent
            // units, so RawX 300 at density 2.0 becomes 150.
            Point touchPoint = new Point(ev.RawX / Resources.DisplayMetrics.Density, ev.RawY / Resources.DisplayMetrics.Density);
            // Masking strips the pointer index bits so the action is compared by kind alone; other
            // kinds such as Cancel are not forwarded.
            switch (ev.Action & MotionEventActions.Mask)
            {
                case MotionEventActions.Down:
                    (Element as GestureScrollView).OnTouchBegan(touchPoint);
                    break;
                case MotionEventActions.Move:
                    (Element as GestureScrollView).OnTouchMoved(touchPoint);
                    break;
                case MotionEventActions.Up:
                    (Element as GestureScrollView).OnTouchEnded(touchPoint);
                    break;
            }

            return base.OnTouchEvent(ev);
        }
    }
}
