/*
 * Exposes a full-screen flag with methods to enable and disable full screen.
 */
namespace Eltetec.Common.Helpers
{
    public interface IFullscreenService
    {
        bool IsFullScreen { get; }
        void EnableFullscreen();
        void DisableFullscreen();
    }
}
