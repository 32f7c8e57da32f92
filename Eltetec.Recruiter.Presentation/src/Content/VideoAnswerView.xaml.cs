/*
 * Connects a video player in the view to its bound answer view model. Commands toggle or start
 * playback. The player's start, stop and ready events update a player overlay and are forwarded to
 * the view model, as are full-screen requests.
 */
using System;
using System.CodeDom.Compiler;
using System.Windows.Input;
using Eltetec.Common.Presentation.Components;
using Eltetec.Recruiter.Presentation.ViewModels.Answer;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Eltetec.Recruiter.Presentation.Content
{
    public partial class VideoAnswerView : AnswerContentView
    {
        public ICommand SwitchVideoStateCommand { get; set; }
        public ICommand StartVideoCommand { get; set; }

        public VideoAnswerView()
        {
            // Commands are set before InitializeComponent so XAML bindings evaluated during it
            // already find them, since these properties raise no change notification.
            SwitchVideoStateCommand = new Command(SwitchVideoState);
            StartVideoCommand = new Command(StartVideo);

            InitializeComponent();

            // Subscriptions come after InitializeComponent because it creates the named
            // VideoPlayer.
            VideoPlayer.VideoStarted += VideoStarted;
            VideoPlayer.VideoStopped += VideoStopped;
            VideoPlayer.VideoReadyToPlayHandler += () => {
                (BindingContext as VideoAnswerViewModel).VideoReadyToPlay();
                return;
            };
        }

        void SwitchVideoState()
        {
            // Only starts or pauses the player; the overlay changes later through the started and
            // stopped events.
            if (VideoPlayer.IsPlaying)
            {
                VideoPlayer.Pause();
            }
            else
            {
                VideoPlayer.Play();
            }
        }

        void FullScreenButtonClicked(object sender, EventArgs e)
        {
            (BindingContext as VideoAnswerViewModel).SetFullScreenVideoPlayer(VideoPlayer);
        }

        public void StartVideo()
        {
            VideoPlayer.Play();
        }

        void VideoStarted(VideoView.VideoPlaybackStatus status)
        {
            // The overlay is hidden during playback and shown again when playback stops.
            PlayerOverlay.IsVisible = false;
            (BindingContext as VideoAnswerViewModel).VideoStarted(VideoPlayer);
        }

        void VideoStopped(VideoView.VideoPlaybackStatus status)
        {
            PlayerOverlay.IsVisible = true;
            (BindingContext as VideoAnswerViewModel).VideoStopped(VideoPlayer);
        }

        public bool IsVideoPlaying()
        {
            return VideoPlayer.IsPlaying;
        }
    }
}
