using System;
using System.Globalization;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.Converters
{
    /// <summary>
    /// Shows a past date relative to now ("just now", "5 min ago", "3 h ago", "2 d ago"); from a
    /// week back it shows the short date.
    /// </summary>
    public class RelativeDateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is DateTime))
                return null;

            var date = (DateTime)value;
            var elapsed = DateTime.Now - (date.Kind == DateTimeKind.Utc ? date.ToLocalTime() : date);

            if (elapsed.TotalMinutes < 1)
                return "just now";
            if (elapsed.TotalHours < 1)
                return (int)elapsed.TotalMinutes + " min ago";
            if (elapsed.TotalDays < 1)
                return (int)elapsed.TotalHours + " h ago";
            if (elapsed.TotalDays < 7)
                return (int)elapsed.TotalDays + " d ago";
            return date.ToString("d", culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
