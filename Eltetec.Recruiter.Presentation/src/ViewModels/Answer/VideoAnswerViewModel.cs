using System;
using System.Collections.Generic;
using Eltetec.Common.Helpers;
using Eltetec.Common.Presentation.Components;
using Eltetec.Recruiter.Business.Models;
using Eltetec.Recruiter.Entities.AnswerContent;
using Eltetec.Recruiter.Presentation.Content;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.ViewModels.Answer
{
  /// <summary>
  /// Chooses the video, no-video or unavailable view, and tracks readiness and playback so the play
  /// control can be enabled or disabled.
  /// </summary>
  public class VideoAnswerViewModel : AnswerContentViewModel
  {
    #region Locals

    VideoAnswerContentEntity AnswerContent;

    /// <summary>
    /// Video start event handler
    /// </summary>
    public event VideoStateChanged VideoStartHandler;

    /// <summary>
    /// Video stop event handler
    /// </summary>
    public event VideoStateChanged VideoStopHandler;

    /// <summary>
    /// Video fullscreen ask event handler
    /// </summary>
    public event VideoFullScreenAsked VideoFullScreenAskHandler;

    #region Bindable properties

    /// <summary>
    /// IsReady Property
    /// </summary>
    public static readonly BindableProperty IsReadyProperty = BindableProperty.Create(nameof(IsReady), typeof(bool), typeof(VideoAnswerView), false, BindingMode.OneWayToSource);

    /// <summary>
    /// Gets or sets a value indicating whether this instance is ready.
    /// </summary>
    /// <value><c>true</c> if this instance is ready; otherwise, <c>false</c>.</value>
    public bool IsReady
    {
      get { return (bool)GetValue(IsReadyProperty); }
      set
      {
        SetValue(IsReadyProperty, value);
        // CanPlay depends on IsReady, so bindings on it must be told to refresh whenever IsReady
        // is set.
        OnPropertyChanged(nameof(CanPlay));
      }
    }

    /// <summary>
    /// Gets a value indicating whether this instance can play.
    /// </summary>
    /// <value><c>true</c> if this instance can play; otherwise, <c>false</c>.</value>
    public bool CanPlay { get { return !IsPlaying && IsReady; } }

    /// <summary>
    /// IsPlaying Property
    /// </summary>
    public static readonly BindableProperty IsPlayingProperty = BindableProperty.Create(nameof(IsPlaying), typeof(bool), typeof(VideoAnswerView), false, BindingMode.OneWayToSource);
    /// <summary>
    /// Gets or sets a value indicating whether this instance is playing.
    /// </summary>
    /// <value><c>true</c> if this instance is playing; otherwise, <c>false</c>.</value>
    public bool IsPlaying
    {
      get { return (bool)GetValue(IsPlayingProperty); }
      set
      {
        SetValue(IsPlayingProperty, value);
        // CanPlay also depends on IsPlaying, so it is refreshed here as well.
        OnPropertyChanged(nameof(CanPlay));
      }
    }
    #endregion

    /// <summary>
    /// Gets the video source.
    /// </summary>
    /// <value>The video source.</value>
    public string VideoSource { get { return AnswerContent.VideoUrl; } }
    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="VideoAnswerViewModel"/> class.
    /// </summary>
    public VideoAnswerViewModel(AnswerModel answer, VideoAnswerContentEntity content) : base(answer)
    {
      AnswerContent = content;

      // An unavailable candidate always gets the unavailable view, whatever the video URL holds.
      if (answer.Candidate.Entity.Available)
      {
        // A null or empty URL means the video was not recorded, so the no-video placeholder is
        // shown.
        if (content.VideoUrl != null && content.VideoUrl.Length > 0)
        {
          ContentView = new VideoAnswerView();
        }
        else
        {
          // Video not completed
          ContentView = new NoVideoAnswerView();
        }
      }
      else
      {
        ContentView = new UnavailableVideoAnswerView();
      }
      // Every branch assigns ContentView, so binding here covers all three views.
      ContentView.BindingContext = this;
    }
    #endregion

    #region Locals

    /// <summary>
    /// Marks the answer as opened and sets the playing state.
    /// </summary>
    /// <param name="player">Player.</param>
    internal void VideoStarted(VideoPlayer player)
    {
      AnalyticsService.LogEvent("VideoStarted", new Dictionary<string, string> {
          {"QuestionId", Answer.Question.Id.ToString()},
      });
      // Marking as opened runs without being awaited; a failure is only logged and does not stop
      // playback.
      Answer.SetAsOpenend().ContinueWith((arg) =>
      {
        if (arg.IsFaulted)
        {
          Logger.Debug(arg.Exception.ToString(), false);
        }
      });
      IsPlaying = true;
      VideoStartHandler?.Invoke(this, player);
    }

    /// <summary>
    /// Clears the playing state.
    /// </summary>
    /// <param name="player">Player.</param>
    internal void VideoStopped(VideoPlayer player)
    {
      AnalyticsService.LogEvent("VideoStopped", new Dictionary<string, string> {
          {"QuestionId", Answer.Question.Id.ToString()},
      });
      // Guarding on IsPlaying keeps a repeated stop from raising VideoStopHandler twice.
      if (IsPlaying)
      {
        IsPlaying = false;
        VideoStopHandler?.Invoke(this, player);
      }
    }

    /// <summary>
    /// Sets fullscreen mode for the video player.
    /// </summary>
    /// <param name="videoPlayer">Player.</param>
    internal void SetFullScreenVideoPlayer(VideoPlayer videoPlayer)
    {
      VideoFullScreenAskHandler?.Invoke(videoPlayer);
    }

    /// <summary>
    /// Video Ready to Play
    /// </summary>
    public void VideoReadyToPlay()
    {
      IsReady = true;
    }

    /// <summary>
    /// Video State Changed Delegate
    /// </summary>
    public delegate void VideoStateChanged(VideoAnswerViewModel view, VideoPlayer player);

    /// <summary>
    /// Video Fullscreen Asked Delegate
    /// </summary>
    public delegate void VideoFullScreenAsked(VideoPlayer player);
    #endregion
  }
}
