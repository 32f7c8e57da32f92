using Eltetec.Common.Helpers.Abstractions;
using Eltetec.Common.Helpers.Enums;
using Xamarin.Essentials;

namespace Eltetec.Common.Platform.Droid.Services
{
    public class SafeAreaService : ISafeAreaService
    {
        /// <summary>
        /// Reads the current rotation from Xamarin.Essentials on each access.
        /// </summary>
        public UIOrientation CurrentOrientation => DisplayRotationToUiOrientation(DeviceDisplay.MainDisplayInfo.Rotation);

        /// <summary>
        /// Insets are always zero on Android, so layouts add no safe-area padding here.
        /// </summary>
        public EdgeInsets CurrentInsets => EdgeInsets.Zero;

        /// <summary>
        /// Maps each quarter turn one-to-one. Unknown and any unrecognized value both give Unknown.
        /// </summary>
        public UIOrientation DisplayRotationToUiOrientation(DisplayRotation rotation)
        {
            switch (rotation)
            {
                case DisplayRotation.Rotation0:
                    return UIOrientation.Portrait;
                case DisplayRotation.Rotation90:
                    return UIOrientation.Rotated90Degrees;
                case DisplayRotation.Rotation180:
                    return UIOrientation.Rotated180Degrees;
                case DisplayRotation.Rotation270:
                    return UIOrientation.Rotated270Degrees;
                case DisplayRotation.Unknown:
                    return UIOrientation.Unknown;
                default:
                    return UIOrientation.Unknown;
            }
        }
    }
}
