/*
 * Registers an Android helper with Xamarin.Forms dependency lookup that reports whether the screen
 * density reaches the high bucket, judged from the system display metrics.
 */
using Android.Content.Res;
using Eltetec.Common.Helpers;
using Eltetec.Common.Platform.Droid.Services;

[assembly: Xamarin.Forms.Dependency(typeof(DensityHelperImplementation))]
namespace Eltetec.Common.Platform.Droid.Services
{
    public class DensityHelperImplementation : IDensityHelper
    {
        public void CheckHighDensityScreen()
        {
        }

        /// <summary>
        /// True for hdpi (240 dpi) and above.
        /// </summary>
        public bool IsHighDensityScreen()
        {
            // Resources.System gives the system-wide display metrics, so no activity or context is
            // needed.
            return Resources.System.DisplayMetrics.DensityDpi >= Android.Util.DisplayMetricsDensity.High;
        }
    }
}
