using Eltetec.Common.Helpers.Abstractions;

namespace Eltetec.Common.Platform.Droid.Services
{
    public class NotchDetectorImplementation : INotchDetector
    {
        /// <summary>
        /// Callers never reserve space for a notch on Android.
        /// </summary>
        public bool HasNotch()
        {
            // Android does not standardize the notch, so detecting it would require a plugin
            return false;
        }
    }
}
