using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Components
{
    /// <summary>
    /// Editor with a border drawn by its renderer; the renderer reports the line count and line
    /// height back so shared code can size the editor.
    /// </summary>
    public class ExtendedEditor : Editor
    {
        /// <summary>
        /// Becomes the TextColor; implicit Editor styles don't reach this subclass, so its style
        /// sets this instead.
        /// </summary>
        public static readonly BindableProperty NormalTextColorProperty = BindableProperty.Create(nameof(NormalTextColor), typeof(Color), typeof(ExtendedEditor), Color.Default,
            propertyChanged: (bindable, oldValue, newValue) => ((ExtendedEditor)bindable).TextColor = (Color)newValue);

        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(ExtendedEditor), Color.Default);

        public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create(nameof(BorderWidth), typeof(double), typeof(ExtendedEditor), 0.0);

        public static readonly BindableProperty BorderRadiusProperty = BindableProperty.Create(nameof(BorderRadius), typeof(double), typeof(ExtendedEditor), 0.0);

        public static readonly BindableProperty LineCountProperty = BindableProperty.Create(nameof(LineCount), typeof(int), typeof(ExtendedEditor), 1);

        /// <summary>
        /// Height of one line in device-independent units.
        /// </summary>
        public static readonly BindableProperty LineHeightProperty = BindableProperty.Create(nameof(LineHeight), typeof(double), typeof(ExtendedEditor), 0.0);

        public Color NormalTextColor
        {
            get => (Color)GetValue(NormalTextColorProperty);
            set => SetValue(NormalTextColorProperty, value);
        }

        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        public double BorderWidth
        {
            get => (double)GetValue(BorderWidthProperty);
            set => SetValue(BorderWidthProperty, value);
        }

        public double BorderRadius
        {
            get => (double)GetValue(BorderRadiusProperty);
            set => SetValue(BorderRadiusProperty, value);
        }

        public int LineCount
        {
            get => (int)GetValue(LineCountProperty);
            set => SetValue(LineCountProperty, value);
        }

        public double LineHeight
        {
            get => (double)GetValue(LineHeightProperty);
            set => SetValue(LineHeightProperty, value);
        }
    }
}
