/*
 * Connects a Forms VideoView to a NativeVideoView. The native view is created once, becomes the
 * element's Controller, loads any initial source and is disposed when the element goes away. Later
 * VideoSource changes reload it.
 */
using System.ComponentModel;
using Eltetec.Common.Presentation.Components;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Content;
using Eltetec.Common.Platform.Droid.Presentation.Video;

[assembly: ExportRenderer(typeof(VideoView), typeof(VideoViewRenderer))]
namespace Eltetec.Common.Platform.Droid.Presentation.Video
{
    public class VideoViewRenderer : ViewRenderer<VideoView, NativeVideoView>
    {
        NativeVideoView videoView;

        protected override void OnElementChanged(ElementChangedEventArgs<VideoView> e)
        {
            base.OnElementChanged(e);

            if (Control == null && e.NewElement != null)
            {
                videoView = new NativeVideoView(Context, e.NewElement);
                // Setting Controller routes the Forms control's playback calls to the native view.
                e.NewElement.Controller = videoView;

                if (e.NewElement.VideoSource != null)
                {
                    videoView.Load(e.NewElement.VideoSource);
                }

                SetNativeControl(videoView);
            }

            if (e.NewElement == null && videoView != null)
            {
                videoView.Dispose();
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == VideoView.VideoSourceProperty.PropertyName)
            {
                // Load ignores a null source, so clearing VideoSource keeps the current player.
                videoView.Load(Element.VideoSource);
            }
        }
    }
}
