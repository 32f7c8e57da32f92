/*
 * Declares one method that returns the build number as a string.
 */
namespace Eltetec.Common.Helpers.Abstractions
{
    public interface IBuildNumberService
    {
        string GetBuildNumber();
    }
}
