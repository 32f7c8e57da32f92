/*
 * Declares a pair of parameterless methods to enable and disable landscape mode.
 */
namespace Eltetec.Common.Helpers.Abstractions
{
    public interface IOrientationController
    {
        void EnableLandscapeMode();
        void DisableLandscapeMode();
    }
}
