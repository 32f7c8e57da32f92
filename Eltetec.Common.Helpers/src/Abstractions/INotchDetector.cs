/*
 * Declares one boolean query for whether the device has a notch.
 */
namespace Eltetec.Common.Helpers.Abstractions
{
    public interface INotchDetector
    {
        bool HasNotch();
    }
}
