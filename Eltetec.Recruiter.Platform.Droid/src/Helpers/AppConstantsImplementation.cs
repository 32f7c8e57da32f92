using System.Collections.Generic;
using Eltetec.Common.Helpers.Abstractions;
using Eltetec.Recruiter.Platform.Droid.Helpers;
using Eltetec.Recruiter.Presentation;

[assembly: Xamarin.Forms.Dependency(typeof(AppConstantsImplementation))]
namespace Eltetec.Recruiter.Platform.Droid.Helpers
{
    /// <summary>
    /// The Android app's constants. An empty Sentry key leaves crash reports off; put the project's
    /// DSN here to send them.
    /// </summary>
    public class AppConstantsImplementation : AppConstants
    {
        public override string SentryKey => "";

        /// <summary>
        /// Nothing reads the domains, so none are listed.
        /// </summary>
        public override Dictionary<Region, string> Domains { get; } = new Dictionary<Region, string>();
    }
}
