/*
 * Picks the Android or iOS value of an OnPlatform<T> from Device.OS, and the WinPhone value on any
 * other platform. A null input, or an object of another type passed to the second overload, yields
 * null.
 */
using Xamarin.Forms;

namespace Eltetec.Common.Helpers
{
    public static class OnPlatformResolver
    {
        public static T GetPlatformValue<T>(OnPlatform<T> onplatformObjects) where T : class
        {
            var os = Device.OS;
            return os == TargetPlatform.Android ? onplatformObjects?.Android : (os == TargetPlatform.iOS ? onplatformObjects?.iOS : onplatformObjects?.WinPhone);
        }

        public static T GetPlatformValue<T>(object onplatformObjects) where T : class
        {
            return OnPlatformResolver.GetPlatformValue(onplatformObjects as OnPlatform<T>);
        }
    }
}
