/*
 * Asks the platform IDensityHelper, resolved through DependencyService, whether the screen counts
 * as high density.
 */
using Xamarin.Forms;

namespace Eltetec.Common.Helpers
{
    public static class DensityHelperService
    {
        public static bool IsHighDensityScreen()
        {
            return DependencyService.Get<IDensityHelper>().IsHighDensityScreen();
        }
    }
}
