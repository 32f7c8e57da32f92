using System.Windows.Input;
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Components
{
    /// <summary>
    /// A button with an image laid over it; taps pass through the image to the button. Each
    /// bindable property is copied to the inner button or image when it changes.
    /// </summary>
    public class ButtonImage : ContentView
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(ButtonImage), null,
            propertyChanged: (bindable, oldValue, newValue) => ((ButtonImage)bindable)._button.Text = (string)newValue);

        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ButtonImage), null,
            propertyChanged: (bindable, oldValue, newValue) => ((ButtonImage)bindable)._button.Command = (ICommand)newValue);

        public static readonly BindableProperty ImageSourceProperty = BindableProperty.Create(nameof(ImageSource), typeof(ImageSource), typeof(ButtonImage), null,
            propertyChanged: (bindable, oldValue, newValue) => ((ButtonImage)bindable)._image.Source = (ImageSource)newValue);

        public static readonly BindableProperty ButtonStyleProperty = BindableProperty.Create(nameof(ButtonStyle), typeof(Style), typeof(ButtonImage), null,
            propertyChanged: (bindable, oldValue, newValue) => ((ButtonImage)bindable)._button.Style = (Style)newValue);

        readonly Button _button = new Button();
        readonly Image _image = new Image { InputTransparent = true };

        public ButtonImage()
        {
            var layout = new AbsoluteLayout();
            layout.Children.Add(_button, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            layout.Children.Add(_image, new Rectangle(0, 0.5, AbsoluteLayout.AutoSize, 1),
                AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.YProportional | AbsoluteLayoutFlags.HeightProportional);
            Content = layout;
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public ImageSource ImageSource
        {
            get => (ImageSource)GetValue(ImageSourceProperty);
            set => SetValue(ImageSourceProperty, value);
        }

        public Style ButtonStyle
        {
            get => (Style)GetValue(ButtonStyleProperty);
            set => SetValue(ButtonStyleProperty, value);
        }

        /// <summary>
        /// Bounds of the image over the button: X, Y and height are proportional, the width is
        /// absolute (-1 for the image's own), e.g. "0.1,0.5,-1,0.4".
        /// </summary>
        public Rectangle ImageBounds
        {
            get => AbsoluteLayout.GetLayoutBounds(_image);
            set => AbsoluteLayout.SetLayoutBounds(_image, value);
        }
    }
}
