/*
 * Reports the music stream's current volume as a fraction of its maximum, for shared code that
 * resolves IAudioService through the Xamarin.Forms dependency service.
 */
using Android.App;
using Android.Content;
using Android.Media;
using Eltetec.Common.Helpers.Abstractions;
using Eltetec.Common.Platform.Droid;
using Xamarin.Forms;

[assembly: Dependency(typeof(AudioImplementation))]
namespace Eltetec.Common.Platform.Droid
{
    public class AudioImplementation : IAudioService
    {
        public float GetVolume()
        {
            AudioManager audioManager = (AudioManager)(Forms.Context as Activity).GetSystemService(Context.AudioService);

            // Casting the maximum to float keeps the division from truncating, so the result runs
            // from 0 to 1; volume 6 of 15 returns 0.4.
            return audioManager.GetStreamVolume(Stream.Music) / (float)audioManager.GetStreamMaxVolume(Stream.Music);
        }
    }
}
