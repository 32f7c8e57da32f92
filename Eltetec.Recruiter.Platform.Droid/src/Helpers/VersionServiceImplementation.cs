using Eltetec.Common.Helpers;
using Eltetec.Common.Helpers.Abstractions;
using Eltetec.Recruiter.Platform.Droid.Helpers;
using Xamarin.Essentials;
using Xamarin.Forms;

[assembly: Dependency(typeof(VersionServiceImplementation))]
namespace Eltetec.Recruiter.Platform.Droid.Helpers
{
    /// <summary>
    /// Reads the package's versionName ("x.y.z") and versionCode through Xamarin.Essentials, which
    /// MainActivity initializes.
    /// </summary>
    public class VersionServiceImplementation : IVersionService
    {
        /// <summary>
        /// The version followed by the build, e.g. "1.4.2 (57)".
        /// </summary>
        public string Version => VersionPublic + " (" + AppInfo.BuildString + ")";

        /// <summary>
        /// The version users see, e.g. "1.4.2".
        /// </summary>
        public string VersionPublic => AppInfo.VersionString;

        public VersionNumber GetCurrent()
        {
            return new VersionNumber(VersionPublic);
        }

        public VersionNumber GetCurrentPublic()
        {
            return new VersionNumber(VersionPublic);
        }
    }
}
