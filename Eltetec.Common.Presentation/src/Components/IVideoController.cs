/*
 * Declares a video player contract: load a file by path, play, pause, seek by time, read duration,
 * size and thumbnail, and swap the drawing surface.
 */
using Eltetec.Common.Helpers.Extensions;
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Components
{
    public interface IVideoController
    {
        void Start();
        void Pause();
        bool IsReady();
        void Load(string path);
        ImageSource GenerateThumbImage();
        float GetDuration();
        VideoSurfaceHolder GetSurface();
        void SetSurface(VideoSurfaceHolder holder);
        void Seek(float time);
        Size GetVideoSize();
    }
}
