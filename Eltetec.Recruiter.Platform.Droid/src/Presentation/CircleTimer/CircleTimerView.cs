/*
 * Draws a circular progress ring. A full circle in the empty colour is drawn first, then an arc in
 * the fill colour covers the share of the circle given by PercentageValue, starting at BeginAngle.
 * Both strokes are BarWidth dp wide and sit inside the largest square centred in the canvas, inset
 * by half the stroke so the ring stays within it. Colours arrive as Xamarin.Forms colours and are
 * stored as Android colours; PercentageValue's setter invalidates the view so the ring redraws.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.Views;
using AView = Android.Views.View;
using AColor = Android.Graphics.Color;
using APoint = Android.Graphics.Point;
using ARect = Android.Graphics.Rect;
using ARectF = Android.Graphics.RectF;
using APath = Android.Graphics.Path;

namespace Eltetec.Recruiter.Platform.Droid.Presentation.CircleTimer
{
    public class CircleTimerView : AView
    {
        /// <summary>
        /// Until its setter runs, a colour field holds 0, which is fully transparent, so that part
        /// of the ring draws nothing visible.
        /// </summary>
        protected float _percentageValue;
        protected AColor _emptyColor;
        protected AColor _fillColor;
        protected AColor _textColor;

        public float PercentageValue
        {
            get { return _percentageValue; }
            set
            {
                _percentageValue = value;
                Invalidate();
            }
        }

        public float BeginAngle
        {
            get;
            set;
        }

        public float BarWidth
        {
            get;
            set;
        }

        public Xamarin.Forms.Color EmptyColor
        {
            // Forms channels are doubles from 0 to 1; scaling by 255 and casting truncates, so 0.5
            // becomes 127.
            set { _emptyColor = new AColor((byte)(value.R * 255), (byte)(value.G * 255), (byte)(value.B * 255), (byte)(value.A * 255)); }
        }

        public Xamarin.Forms.Color FillColor
        {
            set { _fillColor = new AColor((byte)(value.R * 255), (byte)(value.G * 255), (byte)(value.B * 255), (byte)(value.A * 255)); }
        }

        public Xamarin.Forms.Color TextColor
        {
            set { _textColor = new AColor((byte)(value.R * 255), (byte)(value.G * 255), (byte)(value.B * 255), (byte)(value.A * 255)); }
        }

        public bool IsClockWise
        {
            get;
            set;
        }

        public CircleTimerView(Context context) : base(context)
        {
            SetBackgroundColor(AColor.Transparent);
        }

        private int ConvertDpToPixels(float dp)
        {
            // Truncates toward zero: 4 dp at density 2.75 gives 11 pixels, and 3 dp gives 8, not
            // 8.25.
            return (int)((dp) * this.Resources.DisplayMetrics.Density);
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            float width = canvas.Width;
            float height = canvas.Height;
            float smallest = Math.Min(width, height);
            int barWidth = this.ConvertDpToPixels(BarWidth);

            // BeginAngle is in radians and is turned into negated degrees: π/2 becomes -90, which
            // on the canvas (0 at three o'clock, positive clockwise) is twelve o'clock.
            float begin = (float)(-(BeginAngle / Math.PI) * 180f);
            // Negative so the -sweep passed to AddArc is positive, which canvas angles draw
            // clockwise; 0.25 gives a 90 degree arc. Counter-clockwise passes sweep itself.
            float sweep = PercentageValue * -360f;
            // These offsets centre the square: a 300 by 200 canvas gives smallest 200, x 50 and y
            // 0.
            float x = (width - smallest) / 2.0f;
            float y = (height - smallest) / 2.0f;

            var circle = new ShapeDrawable(new OvalShape());
            circle.Paint.StrokeWidth = barWidth;
            circle.Paint.SetStyle(Paint.Style.Stroke);
            circle.Paint.Color = _emptyColor;
            // barWidth / 2 is integer division; with barWidth 11 and the canvas above, the bounds
            // are 55, 5, 245, 195, so the stroke's outer edge touches the square.
            var l = (int)(x + (barWidth / 2));
            var t = (int)(y + (barWidth / 2));
            var r = (int)((x + smallest - barWidth / 2));
            var b = (int)((y + smallest - barWidth / 2));
            circle.SetBounds(l, t, r, b);
            circle.Draw(canvas);

            Paint paint = new Paint();
            paint.StrokeWidth = barWidth;
            paint.SetStyle(Paint.Style.Stroke);
            
            paint.Color = _fillColor;

            Android.Graphics.Path arc = new Android.Graphics.Path();
            // The arc uses the circle's own bounds, so it lies exactly over the empty ring.
            RectF oval = new RectF(circle.Bounds);
            oval.Inset(0.0f, 0.0f);
            arc.AddArc(new RectF(oval), begin, IsClockWise ? -sweep : sweep);
            canvas.DrawPath(arc, paint);
            
        }   

    }
}
