using System;
using System.Globalization;
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Converters
{
    /// <summary>
    /// bool to the colour in a "trueColor:falseColor" parameter, each a hex value or a colour
    /// name, e.g. '#f2f3f7:White'.
    /// </summary>
    public class BoolToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new ColorTypeConverter().ConvertFromInvariantString(SwitchParameter.Pick(value, parameter));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
