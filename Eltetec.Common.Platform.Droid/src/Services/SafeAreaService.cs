/*
 * Maps the main display's rotation, read from Xamarin.Essentials on each access, to the shared
 * UIOrientation enum, and reports zero safe-area insets on Android.
 */
using Eltetec.Common.Helpers.Abstractions;
using Eltetec.Common.Helpers.Enums;
using Eltetec.Common.Platform.Droid.Services;
using Xamarin.Essentials;

[assembly: Xamarin.Forms.Dependency(typeof(SafeAreaService))]
namespace Eltetec.Common.Platform.Droid.Services
{
    public class SafeAreaService : ISafeAreaService
    {
        public UIOrientation CurrentOrientation => DisplayRotationToUiOrientation(DeviceDisplay.MainDisplayInfo.Rotation);

        /// <summary>
        /// Always zero on this platform.
        /// </summary>
        public EdgeInsets CurrentInsets => EdgeInsets.Zero;

        public UIOrientation DisplayRotationToUiOrientation(DisplayRotation rotation)
        {
            switch (rotation)
            {
                case DisplayRotation.Rotation0:
                    return UIOrientation.Portrait;
                case DisplayRotation.Rotation90:
                    // A 90-degree rotation maps to LandscapeRight and a 270-degree one to
                    // LandscapeLeft.
                    return UIOrientation.LandscapeRight;
                case DisplayRotation.Rotation180:
                    return UIOrientation.PortraitUpsideDown;
                case DisplayRotation.Rotation270:
                    return UIOrientation.LandscapeLeft;
                case DisplayRotation.Unknown:
                    return UIOrientation.Unknown;
                // Any rotation value not listed above also falls back to Unknown.
                default:
                    return UIOrientation.Unknown;
            }
        }
    }
}
