/*
 * A ScrollView that stores the last point of each touch phase and raises a matching event; callers
 * drive it through the four OnTouch methods.
 */
using System;
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Components
{
    public class GestureScrollView : ScrollView
    {
        public event EventHandler<Point> TouchCancelled;
        public event EventHandler<Point> TouchBegan;
        public event EventHandler<Point> TouchMoved;
        public event EventHandler<Point> TouchEnded;
        public Point CancelledPosition { get; private set; }
        public Point StartPosition { get; private set; }
        public Point MovedPosition { get; private set; }
        public Point EndPosition { get; private set; }

        public void OnTouchCancelled(Point point)
        {
            // Each method stores the point before raising its event, so handlers that read the
            // position property see the same point.
            CancelledPosition = point;
            TouchCancelled?.Invoke(this, point);
        }

        public void OnTouchBegan(Point point)
        {
            StartPosition = point;
            TouchBegan?.Invoke(this, point);
        }

        public void OnTouchMoved(Point point)
        {
            MovedPosition = point;
            TouchMoved?.Invoke(this, point);
        }

        public void OnTouchEnded(Point point)
        {
            EndPosition = point;
            TouchEnded?.Invoke(this, point);
        }

    }
}
