using System;
using System.Globalization;
using Eltetec.Common.Helpers;
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Converters
{
    /// <summary>
    /// bool to the embedded image named in a "trueImage:falseImage" parameter, e.g.
    /// 'active-thumb-up.png:thumb-up.png'; a missing image gives null.
    /// </summary>
    public class ImageResourceSwitchConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ResourceHandler.GetImageSourceFromResource(SwitchParameter.Pick(value, parameter));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
