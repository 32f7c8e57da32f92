/*
 * Decides once whether the device uses on-screen navigation keys, caching the answer for every
 * later read of HasSoftKey.
 */
using Android.OS;
using Android.Util;
using Android.Views;
using Eltetec.Common.Helpers.Abstractions;
using Eltetec.Common.Platform.Droid.Services;
using Xamarin.Forms;

[assembly: Dependency(typeof(SoftKeyDetector))]
namespace Eltetec.Common.Platform.Droid.Services
{
    public class SoftKeyDetector : ISoftKeyDetector
    {
        /// <summary>
        /// Null until HasSoftKey is first read, then holds the computed answer.
        /// </summary>
        private bool? _hasSoftKey;

        public bool HasSoftKey
        {
            get
            {
                if (_hasSoftKey is null)
                    _hasSoftKey = CalculateHasSoftKeys();
                
                return _hasSoftKey.Value;
            }
        }

        private bool CalculateHasSoftKeys()
        {
            // From API 17, compares the display's full size with the size left to the app; any
            // width or height missing is taken as a soft key bar, so a real height of 1920 against
            // 1794 gives true.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.JellyBeanMr1)
            {
                IWindowManager sys = (Forms.Context as Android.App.Activity).WindowManager;
                Display display = sys.DefaultDisplay;

                DisplayMetrics realDisplayMetrics = new DisplayMetrics();
                display.GetRealMetrics(realDisplayMetrics);
                int realHeight = realDisplayMetrics.HeightPixels;
                int realWidth = realDisplayMetrics.WidthPixels;

                DisplayMetrics displayMetrics = new DisplayMetrics();
                display.GetMetrics(displayMetrics);
                int displayHeight = displayMetrics.HeightPixels;
                int displayWidth = displayMetrics.WidthPixels;

                return realWidth - displayWidth > 0 || realHeight - displayHeight > 0;
            }
            else
            {
                // Before API 17 there is no real-metrics call, so soft keys are assumed when the
                // device has neither a permanent menu key nor a hardware back key.
                bool hasMenuKey = ViewConfiguration.Get(Forms.Context).HasPermanentMenuKey;
                bool hasBackKey = KeyCharacterMap.DeviceHasKey(Keycode.Back);

                return !hasMenuKey && !hasBackKey;
            }
        }
    }
}
