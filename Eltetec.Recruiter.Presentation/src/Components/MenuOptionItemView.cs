/*
 * Builds a tappable row of a 25 by 25 icon and a white title, with the icon, title and tap command
 * all bound to this view's own bindable properties. Each binding names this view as its source, so
 * the values come from the view's properties, not from its BindingContext. A parent therefore sets
 * them through those properties.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.Components
{
    /// <summary>
    /// An option of a drop-down menu: icon and title in a row; a tap runs Command with
    /// CommandParameter.
    /// </summary>
    public class MenuOptionItemView : ContentView
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(MenuOptionItemView), null);
        public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof(Icon), typeof(ImageSource), typeof(MenuOptionItemView), null);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(MenuOptionItemView), null);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(MenuOptionItemView), null);

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public MenuOptionItemView()
        {
            var icon = new Image { HeightRequest = 25, WidthRequest = 25, VerticalOptions = LayoutOptions.Center };
            // The binding follows Icon as it changes after construction, so the properties can be
            // set in any order.
            icon.SetBinding(Image.SourceProperty, new Binding(nameof(Icon), source: this));

            // A null Title leaves the label empty.
            var title = new Label { TextColor = Color.White, VerticalOptions = LayoutOptions.Center };
            title.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));

            var tap = new TapGestureRecognizer();
            // A tap anywhere on the view, padding included, runs Command with CommandParameter.
            // The recognizer sits on the ContentView itself rather than on the icon or title.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(Command), source: this));
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(nameof(CommandParameter), source: this));
            GestureRecognizers.Add(tap);

            // Padding is 15 left and right and 10 top and bottom, with 15 between icon and title.
            Content = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 10),
                Spacing = 15,
                Children = { icon, title }
            };
        }
    }
}
