/*
 * A view that forwards playback commands to an IVideoController and turns playback reports back
 * into bindable status and events. Setting RequestPlaying calls Play or Pause, each of which
 * drives the controller, replaces CurrentStatus and raises a start or stop event. Code driving the
 * controller reports back through SurfaceReady, SetReadyToPlay, VideoPlaybackProgress,
 * SetPlaybackFailed and VideoFinish, which update ReadyToPlay or CurrentStatus and raise matching
 * events. Controller must be assigned before any member that calls it is used.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Components
{
    public class VideoView : View
    {
        private IVideoController _controller;
        /// <summary>
        /// Cached thumbnail; stays null until a background generation finishes.
        /// </summary>
        ImageSource _thumbImage = null;
        public string VideoSource
        {
            get => (string)GetValue(VideoSourceProperty);
            set => SetValue(VideoSourceProperty, value);
        }
        public IVideoController Controller
        {
            get => _controller;
            // Change notifications fire once _controller is assigned, so a listener that reads
            // Controller or ThumbImage at once sees the new controller.
            set { _controller = value;
                OnPropertyChanged("Controller"); 
                OnPropertyChanged("ThumbImage");}
        }

        public Command HideControllerCommand { get; set; }
        public Command ShowControllerCommand { get; set; }
        public bool IsPlaying
        {
            get => (bool)GetValue(IsPlayingProperty);
            set => SetValue(IsPlayingProperty, value);
        }

        public VideoSizing Sizing { get; set; }

        public static readonly BindableProperty VideoSourceProperty = BindableProperty.Create(
            "VideoSource",
            typeof(string),
            typeof(VideoView),
            null,
            BindingMode.OneWay, null);

        /// <summary>
        /// Runs only on a real change of RequestPlaying: true calls Play, false calls Pause.
        /// SetPlaybackFailed and VideoFinish clear RequestPlaying, so when it was true they pass
        /// through Pause first.
        /// </summary>
        private static void RequestPlayingChanged(BindableObject bindable, object oldValue, object newValue)
        {
          bool  isPlaying = (bool)newValue;
      
            if (isPlaying) (bindable as VideoView).Play();
            else (bindable as VideoView).Pause();
        }
        
        public static readonly BindableProperty RequestPlayingProperty = BindableProperty.Create(
            "RequestPlaying",
            typeof(bool),
            typeof(VideoView),
            false, BindingMode.TwoWay , null, RequestPlayingChanged);

        public bool RequestPlaying
        {
            get => (bool)GetValue(RequestPlayingProperty);
            set => SetValue(RequestPlayingProperty, value);
        }
        public static readonly BindableProperty IsPlayingProperty = BindableProperty.Create(
            "IsPlaying",
            typeof(bool),
            typeof(VideoView),
            false, BindingMode.TwoWay);


        /// <summary>
        /// OneWayToSource pushes this flag to the binding source; it starts false and only
        /// SetReadyToPlay sets it true.
        /// </summary>
        public static readonly BindableProperty ReadyToPlayProperty = BindableProperty.Create(
            "ReadyToPlay",
            typeof(bool),
            typeof(VideoView),
            false,
            BindingMode.OneWayToSource);

        /// <summary>
        /// The default status instance is shared by every VideoView until one assigns its own; its
        /// private setters keep it from changing.
        /// </summary>
        public static readonly BindableProperty CurrentStatusProperty = BindableProperty.Create(
            "CurrentStatus",
            typeof(VideoPlaybackStatus),
            typeof(VideoView),
            new VideoPlaybackStatus(false,false),
            BindingMode.OneWayToSource);

        /// <summary>
        /// While no image is cached this returns null and starts generation on a pool thread; the
        /// later change notification makes bindings read again and get the stored image. Each read
        /// made before the first result arrives starts another generation.
        /// </summary>
        public ImageSource ThumbImage { get {
                if (_thumbImage == null && Controller != null)
                {
                    Task.Run(() => { 
                        var thumbImage = Controller.GenerateThumbImage();

                        // The image is generated on a thread-pool thread, then stored and
                        // notified on the UI thread.
                        Device.BeginInvokeOnMainThread(() => {
                            _thumbImage = thumbImage;
                            OnPropertyChanged(nameof(ThumbImage));
                        });
                    });
                }
                return _thumbImage;
            }
        }

        public delegate void VideoSurfaceAvailable();

        public class VideoPlaybackStatus
        {
            /// <summary>
            /// Message defaults to null here, and since the constructor body runs after the
            /// property initializer, it replaces the empty string; new VideoPlaybackStatus(false,
            /// false) has a null Message.
            /// </summary>
            public VideoPlaybackStatus(bool playing, bool isFinishes, bool isError = false, string message = null)
            {
                IsFinished = isFinishes;
                IsPlaying = playing;
                IsError = isError;
                Message = message;
            }
            public bool IsFinished { get; private set; }
            public bool IsPlaying { get; private set; }
            public bool IsError { get; private set; }
            public string Message { get; private set; } = "";
        }

        public delegate void VideoStatusChanged(VideoPlaybackStatus status);
        public delegate void VideoFinished();
        public delegate void VideoPlayback(float currentTime);
        public delegate void VideoReadyToPlay();
        public event VideoSurfaceAvailable SurfaceAvailableHandler;
        public event VideoFinished VideoFinishHandler;
        public event VideoPlayback VideoPlaybackProgressHandler;
        public event VideoStatusChanged VideoPlaybackStartHandler;
        public event VideoStatusChanged VideoPlaybackStopHandler;
        public event VideoStatusChanged VideoPlaybackFailedHandler;


        public VideoView()
        {
            ReadyToPlay = false;
        }
        /// <summary>
        /// Reset by Play; lets SetPlaybackFailed raise its failure event only once per playback
        /// attempt.
        /// </summary>
        public bool PlaybackIsFaulted = false;
        /// <summary>
        /// Starts the controller before publishing the playing status, so start listeners get a
        /// playing, not finished status.
        /// </summary>
        public void Play()
        {
            PlaybackIsFaulted = false;
            Controller.Start();
            CurrentStatus = new VideoPlaybackStatus(true,false);
            VideoPlaybackStartHandler?.Invoke(CurrentStatus);
        }

        

        public void Pause()
        {
            Controller.Pause();
            CurrentStatus = new VideoPlaybackStatus(false, false);
            VideoPlaybackStopHandler?.Invoke(CurrentStatus);
        }

        public void Load()
        {
            Controller.Load(VideoSource);
        }

        public void VideoPlaybackProgress(float time)
        {
            VideoPlaybackProgressHandler?.Invoke(time);
        }

        public void Seek(float time)
        {
            Controller.Seek(time);
        }

        public void SurfaceReady()
        {
            SurfaceAvailableHandler?.Invoke();
        }
        public delegate void VideoSourceChanged();
        public event VideoSourceChanged VideoSourceChangeHandler;
        public bool ReadyToPlay
        {
            get => (bool)GetValue(ReadyToPlayProperty);
            set => SetValue(ReadyToPlayProperty, value);
        }

        public VideoPlaybackStatus CurrentStatus
        {
            get => (VideoPlaybackStatus)GetValue(CurrentStatusProperty);
            set => SetValue(CurrentStatusProperty, value);
        }

        public void SetReadyToPlay()
        {
            ReadyToPlay = true;
            VideoSourceChangeHandler?.Invoke();
        }

        /// <summary>
        /// Read from the controller on every access.
        /// </summary>
        public float Duration
        {
            get => Controller.GetDuration();
            
        }

        /// <summary>
        /// Clearing RequestPlaying runs Pause when it was true, which sets a plain stopped status;
        /// assigning status last makes the failure status the one that remains. Two failure reports
        /// after one Play raise the failure event once.
        /// </summary>
        public void SetPlaybackFailed(VideoPlaybackStatus status)
        {
            RequestPlaying = false;
            if (!PlaybackIsFaulted)
            {
                PlaybackIsFaulted = true;
                VideoPlaybackFailedHandler?.Invoke(status);
            }
            CurrentStatus = status;

        }

        /// <summary>
        /// When RequestPlaying was true, Pause first raises a stop event with a not-finished
        /// status, then VideoFinishHandler runs, then CurrentStatus becomes finished and a second
        /// stop event carries it.
        /// </summary>
        public void VideoFinish()
        {
        
            RequestPlaying = false;
            VideoFinishHandler?.Invoke();
            CurrentStatus = new VideoPlaybackStatus(false, true) ;
            VideoPlaybackStopHandler?.Invoke(CurrentStatus);
        }

        public Size VideoSize
        {
            get => Controller.GetVideoSize();
        }
        public enum VideoSizing
        {
            Center,
            FixedHeight,
            FixedWidth
        }

        /// <summary>
        /// Passes straight through to the controller in both directions; nothing is stored on the
        /// view.
        /// </summary>
        public VideoSurfaceHolder Surface
        {
            get => Controller.GetSurface();
            set => Controller.SetSurface(value);
        }

        
    }
}
