/*
 * Draws a RoundedBoxView as a native view whose background is a GradientDrawable carrying the fill
 * color, the border stroke and the corner radius. OnElementChanged builds that drawable and
 * applies all three, and OnElementPropertyChanged then reapplies only the part whose bindable
 * property changed. Every update helper reads the drawable back from Background, so each does
 * nothing until it has been set.
 */
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Eltetec.Common.Platform.Droid.Renderers;
using Eltetec.Common.Presentation.Components;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(RoundedBoxView), typeof(RoundedBoxViewRenderer))]
namespace Eltetec.Common.Platform.Droid.Renderers
{
    public class RoundedBoxViewRenderer : ViewRenderer<RoundedBoxView, Android.Views.View>
    {
        public RoundedBoxViewRenderer(Context context)
            : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<RoundedBoxView> e)
        {
            base.OnElementChanged(e);

            // With no Element, no drawable is built and the update helpers, which read Element,
            // are not run.
            if (Element != null)
            {
                GradientDrawable gd = new GradientDrawable();
                gd.SetColor(Element.Color.ToAndroid());

                // The Background setter exists from API level 16; older levels use
                // SetBackgroundDrawable for the same effect.
                if ((int)Build.VERSION.SdkInt >= 16)
                    Background = gd;
                else
                    SetBackgroundDrawable(gd);

                // These must follow the assignment above, since both read the drawable back from
                // Background.
                UpdateBorder();
                UpdateCornerRadius();
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == BoxView.ColorProperty.PropertyName)
                UpdateColor();
            // Color and thickness are both arguments of one SetStroke call, so a change to either
            // reapplies both.
            if (e.PropertyName == RoundedBoxView.BorderColorProperty.PropertyName || e.PropertyName == RoundedBoxView.BorderThicknessProperty.PropertyName)
                UpdateBorder();
            if (e.PropertyName == RoundedBoxView.CornerRadiusProperty.PropertyName)
                UpdateCornerRadius();
        }

        private void UpdateCornerRadius()
        {
            GradientDrawable gradientDrawable = Background as GradientDrawable;
            // The radius is in device-independent units; 8 at density 3.0 gives 24 pixels.
            var cornerRadiusPx = (float)(Element.CornerRadius * Resources.DisplayMetrics.Density);
            if (gradientDrawable != null) gradientDrawable.SetCornerRadius(cornerRadiusPx);
        }

        private void UpdateBorder()
        {
            GradientDrawable gradientDrawable = Background as GradientDrawable;
            // The cast to int truncates, so 1.5 at density 1.5 gives 2 pixels from 2.25, and 0.5
            // at density 1.0 gives 0.
            int thicknessPx = (int)(Element.BorderThickness * Resources.DisplayMetrics.Density);
            if (gradientDrawable != null) gradientDrawable.SetStroke(thicknessPx, Element.BorderColor.ToAndroid());
        }

        private void UpdateColor()
        {
            GradientDrawable borderDrawable = (Background as GradientDrawable);
            if (borderDrawable != null) borderDrawable.SetColor(Element.Color.ToAndroid());
        }
    }
}
