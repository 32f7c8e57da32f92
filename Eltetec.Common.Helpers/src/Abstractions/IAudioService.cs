/*
 * Declares one method that returns a volume as a float; no range is declared.
 */
namespace Eltetec.Common.Helpers.Abstractions
{
    public interface IAudioService
    {
        float GetVolume();
    }
}
