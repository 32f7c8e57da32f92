using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Eltetec.Common.Presentation.Components
{
    /// <summary>
    /// Represents a ContentView control that can be used to control playback of a 
    /// VideoView, including play, pause, stop, and progression seek.
    /// </summary>
    public partial class VideoController : ContentView
    {
        // Stores whether the time from the video is currently being processed, needed 
        // as the playback timer uses the same change event as the seek slider
        bool playbackProgress;
        
        /// <summary>
        /// Mirrors the VideoView: set on attach, on source change, and on start and stop events.
        /// </summary>
        public static readonly BindableProperty IsPlayingProperty =
            BindableProperty.Create(nameof(IsPlaying), typeof(bool), typeof(VideoController), default(bool), BindingMode.TwoWay);

        /// <summary>
        /// Locator for the VideoView that the VideoController should bind to
        /// </summary>
        public static readonly BindableProperty VideoViewProperty =
            BindableProperty.Create(nameof(VideoView), typeof(VideoView), typeof(VideoController), null, BindingMode.TwoWay, null, VideoViewChanged);

        /// <summary>
        /// Percentage progression of a video up to its total duration.
        /// </summary>
        public static readonly BindableProperty PercentageCompletionProperty =
            BindableProperty.Create(nameof(PercentageCompletion), typeof(float), typeof(VideoController), 0.0f, BindingMode.TwoWay);

        /// <summary>
        /// Progression in seconds of the video up to its total duration.
        /// </summary>
        public static readonly BindableProperty CurrentTimeTextProperty =
            BindableProperty.Create(nameof(CurrentTimeText), typeof(string), typeof(VideoController), "", BindingMode.TwoWay);

        /// <summary>
        /// Total playback time of the video in seconds.
        /// </summary>
        public static readonly BindableProperty TotalTimeTextProperty =
            BindableProperty.Create(nameof(TotalTimeText), typeof(string), typeof(VideoController), "", BindingMode.TwoWay);

        /// <summary>
        /// Formatted with a leading "- ", e.g. "- 02:05".
        /// </summary>
        public static readonly BindableProperty RemainingTimeTextProperty =
            BindableProperty.Create(nameof(RemainingTimeText), typeof(string), typeof(VideoController), "", BindingMode.TwoWay);


        /// <summary>
        /// Obtains or sets the VideoView that the VideoController should be bound to.
        /// </summary>
        public VideoView VideoView
        {
            set { SetValue(VideoViewProperty, value); }
            get { return GetValue(VideoViewProperty) as VideoView; }
        }

        /// <summary>
        /// Obtains true if the video associated with this control is in the playing state.
        /// </summary>
        public bool IsPlaying
        {
            get { return (bool)GetValue(IsPlayingProperty); }
            set { SetValue(IsPlayingProperty, value); }
        }

        public float PercentageCompletion
        {
            get { return (float)GetValue(PercentageCompletionProperty); }
            set { SetValue(PercentageCompletionProperty, value); }
        }

        public string CurrentTimeText
        {
            get { return (string)GetValue(CurrentTimeTextProperty); }
            set { SetValue(CurrentTimeTextProperty, value); }
        }

        public string TotalTimeText
        {
            get { return (string)GetValue(TotalTimeTextProperty); }
            set { SetValue(TotalTimeTextProperty, value); }
        }

        public string RemainingTimeText
        {
            get { return (string)GetValue(RemainingTimeTextProperty); }
            set { SetValue(RemainingTimeTextProperty, value); }
        }

        /// <summary>
        /// Initialised a new instance of a VideoController
        /// </summary>
        public VideoController()
        {
            // The control binds to itself, so the XAML bindings resolve against these properties;
            // this is set before InitializeComponent creates them.
            BindingContext = this;
            InitializeComponent();
        }

        // Change handler for slider movements, seeks the corresponding amount through the video
        void SeekSliderChanged(object slider, ValueChangedEventArgs arg)
        {
            // Skips slider changes written by VideoPlaybackProgress, so a progress update doesn't
            // seek back into the video.
            if (playbackProgress) return;
            // The slider value is a fraction of the duration: 0.25 of a 200 s video seeks to 50 s.
            VideoView.Seek((float)(SeekSlider.Value * VideoView.Duration));
        }
        
        // Event handler for play button interaction
        void PlayButtonClicked(object sender, object e)
        {
            VideoView.Play();
        }

        // Event handler for pause button interaction
        void PauseButtonClicked(object sender, object e)
        {
            VideoView.Pause();
        }
        
        // Update the UI on source change
        void VideoSourceChanged()
        {
            // Minutes don't wrap into hours: 3725 s shows as "62:05".
            TotalTimeText = string.Format("{0:00}:{1:00}", (int)(VideoView.Duration / 60), (int)(VideoView.Duration % 60));
            IsPlaying = VideoView.IsPlaying;
        }

        /// <summary>
        /// Update the UI on video progression
        /// </summary>
        /// <param name="currentTime">Progression in seconds</param>
        void VideoPlaybackProgress(float currentTime)
        {
            // This flag must stay set while SeekSlider.Value is written and be cleared afterwards,
            // or user seeks are ignored.
            playbackProgress = true;

            CurrentTimeText = string.Format("{0:00}:{1:00}", (int)(currentTime / 60), (int)(currentTime % 60));
            var remainingTime = VideoView.Duration - currentTime;
            // Example: duration 200, current 75 gives "01:15", "- 02:05" and completion 0.375.
            RemainingTimeText = string.Format("- {0:00}:{1:00}", (int)(remainingTime / 60), (int)(remainingTime % 60));

            PercentageCompletion = currentTime / VideoView.Duration;
            SeekSlider.Value = PercentageCompletion;

            playbackProgress = false;
        }

        // Handler for the bindable property change
        static void VideoViewChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var videoController = bindable as VideoController;

            // Takes over the playing state of the new view, and unsubscribes from the old one so a
            // replaced view no longer drives this controller.
            if (newValue != null)
            {
                (newValue as VideoView).VideoSourceChangeHandler += videoController.VideoSourceChanged;
                (newValue as VideoView).VideoPlaybackProgressHandler += videoController.VideoPlaybackProgress;
                (newValue as VideoView).VideoPlaybackStartHandler += videoController.VideoStarted;
                (newValue as VideoView).VideoPlaybackStopHandler += videoController.VideoStopped;
                (bindable as VideoController).IsPlaying = (newValue as VideoView).IsPlaying;
            }
            if (oldValue != null)
            {
                (oldValue as VideoView).VideoSourceChangeHandler -= videoController.VideoSourceChanged;
                (oldValue as VideoView).VideoPlaybackProgressHandler -= videoController.VideoPlaybackProgress;
                (oldValue as VideoView).VideoPlaybackStartHandler -= videoController.VideoStarted;
                (oldValue as VideoView).VideoPlaybackStopHandler -= videoController.VideoStopped;
            }
        }

        void VideoStopped(VideoView.VideoPlaybackStatus status)
        {
            IsPlaying = false;
        }

        void VideoStarted(VideoView.VideoPlaybackStatus status)
        {
            IsPlaying = true;
        }
    }
}
