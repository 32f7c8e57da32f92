using Eltetec.Common.Helpers;
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Components
{
    /// <summary>
    /// AbsoluteLayout bounds given for the reference device: each absolute part (not proportional
    /// by the element's layout flags, not AutoSize) is scaled to this screen by
    /// AdaptativeSizeService, and the result becomes the element's AbsoluteLayout.LayoutBounds.
    /// The layout flags must therefore be set first.
    /// </summary>
    public static class AdaptativeLayout
    {
        public static readonly BindableProperty LayoutBoundsProperty = BindableProperty.CreateAttached("LayoutBounds", typeof(Rectangle), typeof(AdaptativeLayout), default(Rectangle),
            propertyChanged: LayoutBoundsChanged);

        public static Rectangle GetLayoutBounds(BindableObject bindable)
        {
            return (Rectangle)bindable.GetValue(LayoutBoundsProperty);
        }

        public static void SetLayoutBounds(BindableObject bindable, Rectangle bounds)
        {
            bindable.SetValue(LayoutBoundsProperty, bounds);
        }

        static void LayoutBoundsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var bounds = (Rectangle)newValue;
            var flags = AbsoluteLayout.GetLayoutFlags(bindable);
            AbsoluteLayout.SetLayoutBounds(bindable, new Rectangle(
                Scale(bounds.X, flags.HasFlag(AbsoluteLayoutFlags.XProportional)),
                Scale(bounds.Y, flags.HasFlag(AbsoluteLayoutFlags.YProportional)),
                Scale(bounds.Width, flags.HasFlag(AbsoluteLayoutFlags.WidthProportional)),
                Scale(bounds.Height, flags.HasFlag(AbsoluteLayoutFlags.HeightProportional))));
        }

        static double Scale(double value, bool proportional)
        {
            return proportional || value == AbsoluteLayout.AutoSize ? value : AdaptativeSizeService.Convert(value);
        }
    }
}
