/*
 * Registers this class with the Xamarin.Forms dependency service as the Android analytics
 * platform; its Init returns without doing anything.
 */
using Eltetec.Common.Helpers.Abstractions;
using Uniforms.Amplitude.Droid;
using Eltetec.Recruiter.Platform.Droid.Helpers;

[assembly: Xamarin.Forms.Dependency(typeof(AnalyticsPlatformImplementation))]
namespace Eltetec.Recruiter.Platform.Droid.Helpers
{
    public class AnalyticsPlatformImplementation: IAnalyticsPlatform
    {
        public void Init()
        {

        }
    }
}
