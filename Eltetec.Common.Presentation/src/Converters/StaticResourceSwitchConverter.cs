using System;
using System.Globalization;
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Converters
{
    /// <summary>
    /// bool to the application resource named in a "trueKey:falseKey" parameter, e.g.
    /// 'BoldLabel:NormalLabel'; an unknown key gives null.
    /// </summary>
    public class StaticResourceSwitchConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Application.Current.Resources.TryGetValue(SwitchParameter.Pick(value, parameter), out var resource) ? resource : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
