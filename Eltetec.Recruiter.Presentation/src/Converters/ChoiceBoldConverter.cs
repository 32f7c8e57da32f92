using System;
using System.Globalization;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.Converters
{
    /// <summary>
    /// Gives a selected choice the platform's SemiboldFont and the others its RegularFont (both
    /// OnPlatform resources of the App).
    /// </summary>
    public class ChoiceBoldConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var font = (OnPlatform<string>)Application.Current.Resources[(value is bool && (bool)value) ? "SemiboldFont" : "RegularFont"];
            return (Device.RuntimePlatform == Device.Android) ? font.Android : font.iOS;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
