/*
 * Returns the current UI culture, whose name SegmentImplementation sends as the analytics locale.
 */
using System.Globalization;

namespace Eltetec.Common.Helpers
{
    public static class PlatformCulture
    {
        public static CultureInfo Current
        {
            get
            {
                return CultureInfo.CurrentUICulture;
            }
        }
    }
}
