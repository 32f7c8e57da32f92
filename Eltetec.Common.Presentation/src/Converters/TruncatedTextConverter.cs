using System;
using System.Globalization;
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Converters
{
    /// <summary>
    /// Cuts a text longer than the parameter's number of characters and ends it with "...";
    /// e.g. with 25, a 30-character text keeps its first 25 characters.
    /// </summary>
    public class TruncatedTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value as string;
            var maxLength = int.Parse(parameter.ToString(), CultureInfo.InvariantCulture);
            return text != null && text.Length > maxLength ? text.Substring(0, maxLength) + "..." : text;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
