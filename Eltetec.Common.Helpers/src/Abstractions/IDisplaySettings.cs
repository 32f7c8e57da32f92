/*
 * Declares one parameterless DisplaySettings method with no result.
 */
namespace Eltetec.Common.Helpers.Abstractions
{
    public interface IDisplaySettings
    {
        void DisplaySettings();
    }
}
