using System;
using System.Globalization;
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Converters
{
    /// <summary>
    /// bool to double, picked from a "trueValue:falseValue" parameter read with the invariant
    /// culture, e.g. '0.8:1'.
    /// </summary>
    public class BoolToNumberConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return double.Parse(SwitchParameter.Pick(value, parameter), CultureInfo.InvariantCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
