/*
 * Implements ICrashReportService with the Sentry SDK and registers itself with the Xamarin.Forms
 * DependencyService through the assembly attribute. Initialize reads the key from the registered
 * IConstants and tags the scope with version, build and device model.
 */
using Eltetec.Common.Helpers.Abstractions;
using Sentry;
using Xamarin.Forms;
using Xamarin.Essentials;

[assembly: Xamarin.Forms.Dependency(typeof(Eltetec.Common.Helpers.SentryService))]

namespace Eltetec.Common.Helpers
{
    public class SentryService : ICrashReportService
    {
        public void Initialize()
        {
            SentrySdk.Init(DependencyService.Get<IConstants>().SentryKey);
            SentrySdk.ConfigureScope(scope =>
            {
                scope.SetTag("AppVersion", AppInfo.VersionString);
                scope.SetTag("AppVersionLong", AppInfo.BuildString);
                scope.SetTag("DeviceModel", Xamarin.Essentials.DeviceInfo.Model);
            });
        }

        public void AddTag(string key, string value)
        {
            // Tags added before Initialize, or while the SDK is disabled, are dropped.
            if (SentrySdk.IsEnabled)
                SentrySdk.ConfigureScope(scope => { scope.SetTag(key, value); });
        }
    }
}
