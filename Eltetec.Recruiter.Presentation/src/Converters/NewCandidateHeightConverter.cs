using System;
using System.Globalization;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.Converters
{
    /// <summary>
    /// Height of the "new candidates" header: hidden (0) when there are none, 50 otherwise.
    /// </summary>
    public class NewCandidateHeightConverter : IValueConverter
    {
        public const double HeaderHeight = 50;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value is int && (int)value > 0) ? HeaderHeight : 0d;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
