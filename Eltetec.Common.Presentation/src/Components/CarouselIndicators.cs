/*
 * Shows a horizontal, centred row of image dots, one per item of a bound sequence, with the dot at
 * Position marked as selected. Both bindable properties call Refresh on change. Refresh throws
 * away every dot and builds new ones from the current ItemsSource and Position and the four plain
 * size and image properties.
 */
using System.Collections;
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Components
{
    /// <summary>
    /// A row of dots, one per item of ItemsSource; the dot at Position shows SelectedIndicator,
    /// the others UnselectedIndicator. The dots are rebuilt when ItemsSource or Position changes,
    /// so the plain properties must be set before those.
    /// </summary>
    public class CarouselIndicators : StackLayout
    {
        /// <summary>
        /// Xamarin.Forms calls propertyChanged only when the new value differs, so setting Position
        /// to its current value leaves the dots untouched.
        /// </summary>
        public static readonly BindableProperty PositionProperty = BindableProperty.Create(nameof(Position), typeof(int), typeof(CarouselIndicators), 0,
            propertyChanged: (bindable, oldValue, newValue) => ((CarouselIndicators)bindable).Refresh());

        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CarouselIndicators), null,
            propertyChanged: (bindable, oldValue, newValue) => ((CarouselIndicators)bindable).Refresh());

        public CarouselIndicators()
        {
            Orientation = StackOrientation.Horizontal;
            HorizontalOptions = LayoutOptions.Center;
        }

        public int Position
        {
            get => (int)GetValue(PositionProperty);
            set => SetValue(PositionProperty, value);
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public double IndicatorHeight { get; set; }
        public double IndicatorWidth { get; set; }
        public ImageSource SelectedIndicator { get; set; }
        public ImageSource UnselectedIndicator { get; set; }

        void Refresh()
        {
            // Clearing first keeps old dots from piling up; with a null ItemsSource the row stays
            // empty.
            Children.Clear();
            if (ItemsSource == null)
                return;

            int index = 0;
            // Only a new ItemsSource reference is watched: items added to or removed from the same
            // collection show only at the next refresh.
            foreach (var item in ItemsSource)
            {
                // index++ compares before it increments. With three items and Position 1 the dots
                // are unselected, selected, unselected; a Position outside 0 to count-1 selects
                // none.
                Children.Add(new Image
                {
                    Source = index++ == Position ? SelectedIndicator : UnselectedIndicator,
                    HeightRequest = IndicatorHeight,
                    WidthRequest = IndicatorWidth
                });
            }
        }
    }
}
