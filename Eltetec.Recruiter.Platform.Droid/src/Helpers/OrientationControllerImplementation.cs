/*
 * Forwards requests from shared code to turn landscape on or off to MainActivity, which holds the
 * orientation logic; both calls need Forms.Context to be that activity.
 */
using Eltetec.Common.Helpers.Abstractions;
using Eltetec.Recruiter.Platform.Droid.Helpers;
using Xamarin.Forms;

[assembly: Dependency(typeof(OrientationControllerImplementation))]
namespace Eltetec.Recruiter.Platform.Droid.Helpers
{
	public class OrientationControllerImplementation : IOrientationController
	{
		public void EnableLandscapeMode()
        {
			(Forms.Context as MainActivity).EnableLandscapeMode();
		}

		public void DisableLandscapeMode()
        {
			(Forms.Context as MainActivity).DisableLandscapeMode();
		}
	}
}
