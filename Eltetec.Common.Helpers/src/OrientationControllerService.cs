/*
 * Forwards landscape enabling and disabling to the platform IOrientationController, resolved
 * through DependencyService on each call.
 */
using Eltetec.Common.Helpers.Abstractions;
using Xamarin.Forms;

namespace Eltetec.Common.Helpers
{
    public static class OrientationControllerService
    {
        public static void EnableLandscapeMode()
        {
            DependencyService.Get<IOrientationController>().EnableLandscapeMode();
        }

        public static void DisableLandscapeMode()
        {
            DependencyService.Get<IOrientationController>().DisableLandscapeMode();
        }
    }
}
