/*
 * Reads the device volume from whichever IAudioService the platform has registered with
 * DependencyService.
 */
using Eltetec.Common.Helpers.Abstractions;
using Xamarin.Forms;

namespace Eltetec.Common.Helpers
{
    public static class AudioService
    {
        public static float GetVolume()
        {
            return DependencyService.Get<IAudioService>().GetVolume();
        }
    }
}
