using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Eltetec.Common.Presentation.Components
{
    /// <summary>
    /// Represents a ContentView that can be used to play a video stored locally or at a Uri.
    /// 
    /// Inherited by a page that will hold this ContentView, this class needs to listen for:
    /// - Surface events
    /// - Finish events
    /// 
    /// Appropriate delegates from the controller are exposed below.
    /// </summary>
    public partial class VideoPlayer : ContentView
    {
        /// <summary>
        /// Bindable property for the video source property
        /// </summary>
        public static readonly BindableProperty VideoSourceProperty =
            BindableProperty.Create(nameof(VideoSource), typeof(string), typeof(VideoPlayer), null, BindingMode.TwoWay, null, VideoSourceChangedDelegate);

        /// <summary>
        /// Bindable property for the tap command
        /// </summary>
        public static readonly BindableProperty TappedCommandProperty =
            BindableProperty.Create(nameof(TappedCommand), typeof(ICommand), typeof(VideoPlayer), null, BindingMode.TwoWay);

        /// <summary>
        /// Bindable property for the controller enabled property
        /// </summary>
        public static readonly BindableProperty ControllerEnabledProperty = BindableProperty.Create(
            nameof(ControllerEnabled), typeof(bool), typeof(VideoPlayer), false, BindingMode.TwoWay, propertyChanged: ControllerEnabledChanged);


        /// <summary>
        /// Holds the surface first reported by the VideoView; VideoLayer returns this even after
        /// another surface has been assigned.
        /// </summary>
        VideoSurfaceHolder _originalVideoLayer;
        
        /// <summary>
        /// An Action delegate containing a callback for when the video playback is finished
        /// </summary>
        public event VideoFinished VideoFinishHandler;

        /// <summary>
        /// An Action delegate containing a callback for when the video surface is available
        /// </summary>
        public event VideoView.VideoSurfaceAvailable SurfaceReady;

        /// <summary>
        /// A Action delegate containing a callback for when the video surface have started playing
        /// </summary>
        public event VideoStateChanged VideoStarted;

        /// <summary>
        /// A Action delegate containing a callback for when the video surface have stopped
        /// </summary>
        public event VideoStateChanged VideoStopped;

        /// <summary>
        /// A Action delegate containing a callback for when the video surface have failed
        /// </summary>
        public event VideoStateChanged VideoFailed;

        /// <summary>
        /// An Action delegate containing a callback for when the video is ready to play
        /// </summary>
        public event VideoView.VideoReadyToPlay VideoReadyToPlayHandler;


        /// <summary>
        /// Gets the post-parse size of the internal video view.
        /// </summary>
        public Size VideoSize
        {
            get { return videoView.VideoSize; }
        }


        /// <summary>
        /// Gets the VideoController attached to this VideoPlayer.
        /// </summary>
        public VideoController Controls
        {
            get { return controls; }
        }

        /// <summary>
        /// Gets or sets a command to be triggered if the video surface is tapped
        /// </summary>
        public ICommand TappedCommand
        {
            get => (ICommand)GetValue(TappedCommandProperty);
            set => SetValue(TappedCommandProperty, value);
        }

        /// <summary>
        /// Gets the GesturesRecognizer collection currently associated with the underlying VideoView
        /// </summary>
        public System.Collections.Generic.IList<IGestureRecognizer> GestureRecognizers
        {
            // This hides the ContentView's own list, so recognizers added here go to the inner
            // VideoView.
            get { return VideoView.GestureRecognizers; }
        }

        /// <summary>
        /// Gets or sets the Uri of the video to be played.
        /// 
        /// This can be a valid web url or a local resource video.
        /// </summary>
        public string VideoSource
        {
            get => (string)GetValue(VideoSourceProperty);
            set => SetValue(VideoSourceProperty, value);
        }

        /// <summary>
        /// Gets or sets the internal surface holder object through the underlying VideoView
        /// </summary>
        public VideoSurfaceHolder VideoLayer
        {
            get { return _originalVideoLayer; }
            // The setter writes straight to the VideoView and does not change the stored original
            // surface.
            set { VideoView.Surface = value; }
        }

        /// <summary>
        /// Gets the underlying VideoView.
        /// </summary>
        public VideoView VideoView
        {
            get { return videoView; }
        }

        /// <summary>
        /// Gets if the video is currently in the playing state.
        /// </summary>
        public bool IsPlaying
        {
            get { return VideoView.IsPlaying; }
        }

        /// <summary>
        /// Gets if the video is ready to play
        /// </summary>
        public bool IsReady
        {
            get { return VideoView.ReadyToPlay; }
        }

        /// <summary>
        /// Gets and sets whether the controller is visible or not
        /// </summary>
        public bool ControllerEnabled
        {
            get => (bool)GetValue(ControllerEnabledProperty);
            set => SetValue(ControllerEnabledProperty, value);
        }

        /// <summary>
        /// Instantiate a new instance of this VideoPlayer.
        /// </summary>
        public VideoPlayer()
        {
            InitializeComponent();

            // These are subscribed once for the player's lifetime; the VideoView belongs to this
            // player.
            VideoView.SurfaceAvailableHandler += SurfaceAvailable;
            VideoView.VideoFinishHandler += OnVideoFinished;
            // Ready-to-play is raised from the VideoView's source-change event.
            VideoView.VideoSourceChangeHandler += VideoReadyToPlay;
            VideoView.VideoPlaybackStopHandler += (status) => { VideoStopped?.Invoke(status); };
            VideoView.VideoPlaybackStartHandler += (status) => { VideoStarted?.Invoke(status); };
            VideoView.VideoPlaybackFailedHandler += (status) => { VideoFailed?.Invoke(status); };
        }

        /// <summary>
        /// Start playback of the underlying VideoView
        /// </summary>
        public void Play()
        {
            // Does nothing if playback has already started or the video isn't ready; Pause follows
            // the same rule.
            if (IsPlaying || !VideoView.ReadyToPlay)
                return;

            VideoView.Play();
        }

        /// <summary>
        /// Pause playback of the underlying VideoView
        /// </summary>
        public void Pause()
        {
            if (!IsPlaying || !VideoView.ReadyToPlay)
                return;

            VideoView.Pause();
        }

        // Handler for tapped gestures to play/pause the video
        void VideoPlayerTapped(object obj)
        {
            // A tap toggles between play and pause.
            if (!IsPlaying)
                Play();
            else
                Pause();
        }

        // Handler for the VideoSource binding being changed, appropriately updates the VideoView source
        static void VideoSourceChangedDelegate(BindableObject bindable, object oldValue, object newValue)
        {
            var videoPlayer = bindable as VideoPlayer;
            // A null value is passed straight through to the VideoView.
            videoPlayer.VideoView.VideoSource = (string)newValue;
        }

        // Handler for the surface available event, stores the original surface holder for later things and applies
        // a listener for when the surface is changed. Also updates the visibility of the controls.
        void SurfaceAvailable()
        {
            _originalVideoLayer = VideoView.Surface;

            VideoView.Surface.SizeChangeHandler += (surface) =>
            {
                // Keeps the video's aspect ratio: a 1920x1080 surface in a 360-wide player gives
                // 0.5625, so the height request is 202.5.
                var multiplier = surface.Size.Height / surface.Size.Width;
                HeightRequest = Width * multiplier;
            };

            // Applies ControllerEnabled here because changes to it made before the video is ready
            // are not applied.
            if (ControllerEnabled) ShowController();
            else HideController();

            SurfaceReady?.Invoke();
        }

        void OnVideoFinished()
        {
            VideoFinishHandler?.Invoke(this);
        }

        void VideoReadyToPlay()
        {
            VideoReadyToPlayHandler?.Invoke();
        }

        public void ShowController()
        {
            controls.IsVisible = true;
        }

        public void HideController()
        {
            controls.IsVisible = false;
        }

        static void ControllerEnabledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var videoPlayer = bindable as VideoPlayer;
            // Before the video is ready the visibility is left as it is; SurfaceAvailable applies
            // the current value when the surface arrives.
            if (!videoPlayer.IsReady) return;

            if ((bool)newValue)
            {
                videoPlayer.ShowController();
            }
            else
            {
                videoPlayer.HideController();
            }
        }


        /// <summary>
        /// Passes the player itself, so one handler can serve several players.
        /// </summary>
        public delegate void VideoFinished(VideoPlayer player);

        /// <summary>
        /// Delegate class for a state change event
        /// </summary>
        /// <param name="status">VideoPlaybackStatus.</param>
        public delegate void VideoStateChanged(VideoView.VideoPlaybackStatus status);
    }
}
