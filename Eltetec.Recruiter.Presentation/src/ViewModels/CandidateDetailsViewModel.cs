/*
 * Holds the state behind a candidate's detail screen: the answer list, the score, the folder, the
 * average evaluation, and the side panels for comments, evaluation and folder. FetchDetails loads
 * the application details asynchronously. Its result is applied on the main thread, which builds
 * the answer view models once and refreshes the panels on every later call. Answer videos report
 * start, stop and full-screen requests through events. The view model then moves the playing
 * video's layer between the inline player, a sticky player and a full-screen player, and raises
 * events the view uses to animate these changes. The players and the full-screen layer are held
 * only through weak references. Detach must be called when the screen closes, to remove the
 * handlers placed on the application model.
 */
namespace Eltetec.Recruiter.Presentation.ViewModels
{
	using Common.Helpers;
	using Common.Presentation.Components;
	using Eltetec.Recruiter.Business.Models;
	using Eltetec.Recruiter.Entities;
	using Eltetec.Recruiter.Presentation.ViewModels.Answer;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text.RegularExpressions;
	using System.Threading.Tasks;
	using Helpers;
	using System.Windows.Input;
	using Xamarin.Forms;

	public class CandidateDetailsViewModel : CandidateViewModel
	{
		public event VideoPlayer.VideoFinished VideoFinishHandler;

		public delegate void StickyVideoActivated(bool activated, bool animated, bool fromTop);
		public event StickyVideoActivated StickyVideoActivateHandler;

		public delegate void FullScreenChanged();
		public event FullScreenChanged FullScreenEnableHandler;
		public event FullScreenChanged FullScreenDisableHandler;

		public delegate void LoadingFailed(ApplicationModel.LoadingError error);
		public event LoadingFailed LoadingFailHandler;

		/// <summary>
		/// True only while a sticky video is shown because a panel opened, so closing the panel
		/// hides only a sticky video the panel itself turned on.
		/// </summary>
		private bool forcedStickyVideo;

		public delegate void VideoPlayerPlaybackFailed(VideoView.VideoPlaybackStatus status);
		public event VideoPlayerPlaybackFailed VideoPlayerPlaybackFailHandler;

		private PanelVisibilityStatus _panelVisibility;
		public PanelVisibilityStatus PanelVisibility
		{
			get
			{
				return this._panelVisibility;
			}
			// Raises change notifications for every flag derived from this value. Details are
			// fetched again each time any panel opens. If a video is playing, opening a panel
			// moves it to the sticky player, and returning to None hides the sticky player only if
			// the panel forced it.
			set
			{
				this._panelVisibility = value;

				this.OnPropertyChanged("IsPanelVisible");
				this.OnPropertyChanged("IsCommentPanelVisible");
				this.OnPropertyChanged("IsEvaluationPanelVisible");
				this.OnPropertyChanged("IsFolderPanelVisible");
				this.OnPropertyChanged("IsSelectionArrowVisible");

				if (this.PanelVisibility != PanelVisibilityStatus.None)
				{
					this.FetchDetails();
				}

				if (this.CurrentPlayerPlaying != null)
				{
					if (this.IsPanelVisible)
					{
						// A sticky video that was already active before the panel opened is not
						// marked as forced, so closing the panel leaves it shown.
						if (!this.IsStickyVideoActivated)
						{
							forcedStickyVideo = true;
						}
						this.ShowStickyVideo(false, true);
					}
					else
					{
						if (forcedStickyVideo && !this.IsPanelVisible)
						{
							this.HideStickyVideo(false, true);
							forcedStickyVideo = false;
						}
					}
				}
			}
		}

		public string FinishedDate
		{
			get
			{
				// Formats the date with the short "g" pattern, then deletes the four-digit year
				// together with one separator on each side of it. For a month/day/year culture,
				// the "/" before the year and the year itself are removed, leaving month/day and
				// the time.
				return Regex.Replace(this.Application.Candidate.FinishedDate.ToString("g"), @"[\-/]?" + this.Application.Candidate.FinishedDate.ToString("yyyy") + @"[\-/]?", string.Empty);
			}
		}

		public bool IsPanelVisible
		{
			get
			{
				return PanelVisibility != PanelVisibilityStatus.None;
			}
		}

		public bool IsCommentPanelVisible
		{
			get
			{
				return PanelVisibility == PanelVisibilityStatus.Comments;
			}
		}

		public bool IsFolderPanelVisible
		{
			get
			{
				return PanelVisibility == PanelVisibilityStatus.Folder;
			}
		}

		public bool IsEvaluationPanelVisible
		{
			get
			{
				return PanelVisibility == PanelVisibilityStatus.Evaluation;
			}
		}

		public bool IsSelectionArrowVisible
		{
			get
			{
				return PanelVisibility != PanelVisibilityStatus.Evaluation && PanelVisibility != PanelVisibilityStatus.None;
			}
		}

		public bool IsEvaluationEnabled
		{
			get
			{
				// Evaluation stays enabled for a non-evaluable application when evaluations
				// already exist, so they can still be seen.
				return this.Application.Evaluable || (this.Application.Candidate.Evaluations != null && this.Application.Candidate.Evaluations.Count > 0);
			}
		}

		public bool ScoreVisible
		{
			get
			{
				return this.Application.Candidate.ScoreEnabled && this.IsAnswersLoaded;
			}
		}

		public bool AverageEvaluationVisible
		{
			get
			{
				return this.Application.Candidate.Evaluations != null && this.Application.Candidate.Evaluations.Count > 0;
			}
		}

		public double AverageEvaluation
		{
			get
			{
				// A null or empty evaluation list gives 0 rather than letting Average throw on an
				// empty sequence. Two evaluations of 3 and 4 give 3.5.
				if (this.Application.Candidate.Evaluations != null && this.Application.Candidate.Evaluations.Count > 0)
				{
					return this.Application.Candidate.Evaluations.Average(arg => arg.Evaluation);
				}
				else
				{
					return 0;
				}
			}
		}

		public bool HasRequisites
		{
			get
			{
				return this.Application != null && this.Answers != null && this.Application.FilledRequisites.Count > 0;
			}
		}

		/// <summary>
		/// This and the fields below hold the view's players and layer only weakly, so the view
		/// model does not keep them alive. Each getter returns null when the target has been
		/// collected, was never set, or was set to null.
		/// </summary>
		private WeakReference _StickyVideoPlayer;
		public VideoPlayer StickyVideoPlayer
		{
			get
			{
				if (this._StickyVideoPlayer != null && this._StickyVideoPlayer.IsAlive)
				{
					return this._StickyVideoPlayer.Target as VideoPlayer;
				}
				else
				{
					return null;
				}
			}
			set
			{
				this._StickyVideoPlayer = new WeakReference(value);
			}
		}

		private WeakReference _currentPlayerPlaying;
		public VideoPlayer CurrentPlayerPlaying
		{
			get
			{
				if (this._currentPlayerPlaying != null && this._currentPlayerPlaying.IsAlive)
				{
					return this._currentPlayerPlaying.Target as VideoPlayer;
				}
				else
				{
					return null;
				}
			}
			set
			{
				this._currentPlayerPlaying = new WeakReference(value);
			}
		}

		private WeakReference _currentPlayerFullScreen;
		public VideoPlayer CurrentPlayerFullScreen
		{
			get
			{
				if (this._currentPlayerFullScreen != null && this._currentPlayerFullScreen.IsAlive)
				{
					return this._currentPlayerFullScreen.Target as VideoPlayer;
				}
				else
				{
					return null;
				}
			}
			set
			{
				this._currentPlayerFullScreen = new WeakReference(value);
			}
		}

		private WeakReference _fullScreenVideoPlayer;
		public VideoPlayer FullScreenVideoPlayer
		{
			get
			{
				if (this._fullScreenVideoPlayer != null && this._fullScreenVideoPlayer.IsAlive)
				{
					return this._fullScreenVideoPlayer.Target as VideoPlayer;
				}
				else
				{
					return null;
				}
			}
			set
			{
				this._fullScreenVideoPlayer = new WeakReference(value);
			}
		}

		private WeakReference _fullScreenLayer;
		public View FullScreenLayer
		{
			get
			{
				if (this._fullScreenLayer != null && this._fullScreenLayer.IsAlive)
				{
					return this._fullScreenLayer.Target as View;
				}
				else
				{
					return null;
				}
			}
			set
			{
				this._fullScreenLayer = new WeakReference(value);
			}
		}

		public string FolderClass
		{
			get
			{
				// Any folder value not listed falls back to the shortlist indicator.
				switch (this.Application.Folder)
				{
					case ApplicationEntity.ApplicationFolder.OnGoing:
						return "OnGoingIndicator";
					case ApplicationEntity.ApplicationFolder.Shortlist:
						return "ShortlistIndicator";
					case ApplicationEntity.ApplicationFolder.Archive:
						return "ArchiveIndicator";
				}
				return "ShortlistIndicator";
			}
		}

		public List<AnswerViewModel> Answers { get; private set; }
		public int ScorePercentage { get; private set; }

		public ICommand HideFullScreenCommand { get; private set; }
		public ICommand ShowControllerCommand { get; private set; }
		public ICommand ShowRequisitesCommand { get; private set; }
		public ICommand HidePanelCommand { get; private set; }
		public ICommand CancelCommentEditionCommand { get; private set; }

		public List<AnswerCircleViewModel> AnswerCircles { get; private set; }

		public static readonly BindableProperty FullScreenActivatedProperty =
			BindableProperty.Create("FullScreenActivated", typeof(bool), typeof(CandidateDetailsViewModel), false);

		public static readonly BindableProperty StickyVideoActivatedProperty =
			BindableProperty.Create("IsStickyVideoActivated", typeof(bool), typeof(CandidateDetailsViewModel), false);

		public static readonly BindableProperty IsAnswersLoadedProperty =
			BindableProperty.Create("IsAnswersLoaded", typeof(bool), typeof(CandidateDetailsViewModel), false);

		public static readonly BindableProperty IsPanelVisibleProperty =
			BindableProperty.Create("IsPanelVisible", typeof(bool), typeof(CandidateDetailsViewModel), false);

		public static readonly BindableProperty IsCommentPanelVisibleProperty =
			BindableProperty.Create("IsCommentPanelVisible", typeof(bool), typeof(CandidateDetailsViewModel), false);

		public static readonly BindableProperty IsEvaluationPanelVisibleProperty =
			BindableProperty.Create("IsEvaluationPanelVisible", typeof(bool), typeof(CandidateDetailsViewModel), false);

		public static readonly BindableProperty IsFolderPanelVisibleProperty =
			BindableProperty.Create("IsFolderPanelVisible", typeof(bool), typeof(CandidateDetailsViewModel), false);

		/// <summary>
		/// ScoreVisible depends on this flag, so its change is raised here as well.
		/// </summary>
		public bool IsAnswersLoaded
		{
			get { return (bool)GetValue(IsAnswersLoadedProperty); }
			set
			{
				SetValue(IsAnswersLoadedProperty, value);
				this.OnPropertyChanged("ScoreVisible");
			}
		}

		public bool FullScreenActivated
		{
			get
			{
				return (bool)GetValue(FullScreenActivatedProperty);
			}
			// Raises the enable or disable event on every assignment, even when the value does not
			// change. HideVideoFullScreen therefore always signals disable.
			set
			{
				SetValue(FullScreenActivatedProperty, value);
				if (value && this.FullScreenEnableHandler != null)
				{
					this.FullScreenEnableHandler();
				}
				else if (!value && this.FullScreenDisableHandler != null)
				{
					this.FullScreenDisableHandler();
				}
			}
		}

		public bool IsStickyVideoActivated
		{
			get
			{
				return (bool)GetValue(StickyVideoActivatedProperty);
			}
			private set
			{
				SetValue(StickyVideoActivatedProperty, value);
			}
		}

		public Rectangle HiddenTranslation { get; private set; }
		public Rectangle HiddenTranslationLeft { get; private set; }
		public enum PanelVisibilityStatus
		{
			None,
			Comments,
			Evaluation,
			Folder
		};
		
		public FolderPanelViewmodel FolderPanelViewModel { get; private set; }
		public EvaluationPanelViewModel EvaluationPanelViewModel { get; private set; }
		public CommentPanelViewModel CommentPanelViewModel { get; private set; }
		public RequisiteListViewModel RequisiteListViewModel { get; private set; }

		public CandidateDetailsViewModel(ApplicationModel application, CandidateCacheQueue cacheQueue, INavigation navigation) : base(application, cacheQueue, navigation)
		{
			AnalyticsService.LogEvent("CandidateDetails", new Dictionary<string, string>{ {"ApplicationId", this.Application.Id.ToString()}, {"CandidateId", this.Application.Candidate.Id.ToString()} }, false);
			this.HideFullScreenCommand = new Command(this.HideVideoFullScreen);
			this.ShowControllerCommand = new Command(this.ShowFullScreenController);
			this.ShowRequisitesCommand = new Command(this.ShowRequisites);
			this.HidePanelCommand = new Command(() => this.PanelVisibility = PanelVisibilityStatus.None);
			this.CancelCommentEditionCommand = new Command(CancelEditionComment);

			this.IsAnswersLoaded = false;

			// These are off-screen positions taken from the main page size at construction time:
			// one below the bottom edge, one past the right edge. Application.Current.MainPage
			// must already be set.
			this.HiddenTranslation = new Rectangle(0, Xamarin.Forms.Application.Current.MainPage.Height, 0, 0);
			this.HiddenTranslationLeft = new Rectangle(Xamarin.Forms.Application.Current.MainPage.Width, 0, 0, 0);

			this.FolderPanelViewModel = new FolderPanelViewmodel(navigation, application);
			this.EvaluationPanelViewModel = new EvaluationPanelViewModel(navigation, application);
			this.CommentPanelViewModel = new CommentPanelViewModel(navigation, application);

			// Detach removes these handlers, so the application model does not keep this view model
			// alive.
			this.Application.FolderChangeHandler += this.FolderChanged;
			// The panels receive the same navigation and application as this view model, and each
			// has its own Detach.
			this.Application.Candidate.EvaluationsChangeHandler += this.EvaluationsChanged;
		}

		public void ShowRequisites(object obj)
		{
			// RequisiteListViewModel is created only after the first successful fetch, so this
			// command depends on FetchDetails having completed.
			this.RequisiteListViewModel.IsVisible = true;
			AnalyticsService.LogEvent("ShowRequisites");
		}

		void FolderChanged(object sender, EventArgs e)
		{
			this.OnPropertyChanged("FolderImageSource");
			this.OnPropertyChanged("FolderClass");
		}

		void EvaluationsChanged(EvaluationEntity evaluation)
		{
			this.OnPropertyChanged("AverageEvaluation");
			this.OnPropertyChanged("AverageEvaluationVisible");
		}

		public void CancelEditionComment()
		{
			// Cancelling is delegated to the comment currently being edited in the comment panel.
			this.CommentPanelViewModel.EditedComment.CancelEditCommand.Execute(null);
		}

		public void FetchDetails()
		{
			// firstFetch is captured before the asynchronous call. It decides whether the outcome
			// is logged as the first load and whether a failure is reported to the view.
			this.Application.CheckIfDetailsCached();
			var firstFetch = this.Answers == null;

			// The result is handled on the main thread, as it updates bound properties and the
			// panels, and nothing awaits it: all failures are handled inside.
			Application.FetchDetails().ContinueWith(details => Device.BeginInvokeOnMainThread(() =>
				{
					try
					{
						// Success needs a completed, non-faulted task and the application's
						// DetailsFetch flag to be set. Anything else is turned into an exception
						// and goes to the catch below.
						if (!details.IsFaulted && details.Status == TaskStatus.RanToCompletion && this.Application.DetailsFetch)
						{
							var currentRecruiter = Business.Service.CurrentUserService.Instance.CurrentUser.CurrentRecruiter;

							// This check, not firstFetch, guards the one-time setup, so
							// overlapping fetches started from panel openings do not rebuild the
							// answers or subscribe videos twice.
							if (this.Answers == null)
							{
								this.Answers = this.Application.Candidate.Answers.Select(arg => new AnswerViewModel(arg, this.Navigation)).ToList();
								
								foreach (AnswerViewModel viewModel in this.Answers)
								{
									// Only video answers are wired up. Their events drive the
									// sticky and full-screen handling further down.
									if (viewModel.AnswerContent is VideoAnswerViewModel)
									{
										VideoAnswerViewModel vAnswerViewModel = viewModel.AnswerContent as VideoAnswerViewModel;

										vAnswerViewModel.VideoStartHandler += this.AnswerVideoStarted;
										vAnswerViewModel.VideoStopHandler += this.AnswerVideoStopped;
										vAnswerViewModel.VideoFullScreenAskHandler += this.VideoFullScreenAsked;
									}
								}

								// One circle is created per answer, and the first one is focused.
								this.AnswerCircles = Answers.Select(arg => new AnswerCircleViewModel()).ToList();

								this.FocusCircle(0);

								this.OnPropertyChanged("Answers");
								this.OnPropertyChanged("AnswerCircles");

								// When candidate is seen for the first time, we set him as opened
								this.Application.SetAsOpenend().ContinueWith(arg => { });

								this.RequisiteListViewModel = new RequisiteListViewModel(this, this.Navigation);
								this.OnPropertyChanged("RequisiteListViewModel");
							}
							// These refreshes run on every successful fetch, including later ones
							// triggered by opening a panel.
							this.ScorePercentage = this.Application.Candidate.Score;
							this.OnPropertyChanged("ScorePercentage");
							this.OnPropertyChanged("FolderImageSource");
							this.FolderPanelViewModel.FolderChanged();

							this.EvaluationPanelViewModel.Update();
							this.CommentPanelViewModel.Update();


							this.OnPropertyChanged("Candidate");
							this.OnPropertyChanged("ScoreVisible");
							this.OnPropertyChanged("AverageEvaluation");
							this.OnPropertyChanged("AverageEvaluationVisible");
							this.OnPropertyChanged("Application");
							this.OnPropertyChanged("FinishedDate");
							this.OnPropertyChanged("FolderClass");
							this.OnPropertyChanged("HasRequisites");
							this.OnPropertyChanged("IsCallable");
							this.OnPropertyChanged("IsEvaluationEnabled");
						}
						else
						{
							if (details.Exception != null)
							{
								throw details.Exception;
							}
							else
							{
								throw new Exception("Status is "+details.Status.ToString());
							}
						}

						if (firstFetch)
						{
							AnalyticsService.LogEvent("CandidateDetailsFetch", new Dictionary<string, string>{ {"ApplicationId", this.Application.Id.ToString()}, {"CandidateId", this.Application.Candidate.Id.ToString()}, {"FromCache", this.Application.FromCache?"yes":"no"} }, false);
						}
					}
					catch (Exception e)
					{
						// One level of inner exception is unwrapped, which exposes the real cause
						// when the task's AggregateException is rethrown.
						if (e.InnerException != null)
						{
							e = e.InnerException;
						}
						AnalyticsService.LogEvent("CandidateDetailsFailed", new Dictionary<string, string>{ {"ApplicationId", this.Application.Id.ToString()}, {"CandidateId", this.Application.Candidate.Id.ToString()}, {"Reason", e.Message}, {"Trace", e.StackTrace} }, false);
						// Only a failed first load is reported to the view. A Forbidden error is
						// mapped separately and every other error becomes Unknown. Failures on
						// later fetches are logged only.
						if (firstFetch)
						{
							ApplicationModel.LoadingError type = ApplicationModel.LoadingError.Unknown;
							if (e is ApplicationModel.ForbiddenException)
							{
								type = ApplicationModel.LoadingError.Forbidden;
							}
							if (this.LoadingFailHandler != null)
							{
								this.LoadingFailHandler(type);
							}
						}
					}
				})
				//fire and forget, we dont care about the result
			);
		}

		private void ShowFullScreenController(object obj)
		{
			this.CurrentPlayerFullScreen.ShowController();
		}

		/// <summary>
		/// FullScreenActivated is set before the video is attached, so the enable event fires
		/// first. If the full-screen surface has no video layer yet, the attachment waits for its
		/// SurfaceReady event.
		/// </summary>
		public void VideoFullScreenAsked(VideoPlayer player)
		{
			this.CurrentPlayerFullScreen = player;
			this.FullScreenActivated = true;

			if (this.FullScreenVideoPlayer.VideoLayer == null)
			{
				this.FullScreenVideoPlayer.SurfaceReady += () =>
				{
					ShowVideoFullScreen(player);
				};
			}
			else
			{
				ShowVideoFullScreen(player);
			}
		}

		private void ShowVideoFullScreen(VideoPlayer player)
		{
			// Redirects the answer player's output to the full-screen layer, and points the
			// full-screen controls at that player's view.
			player.VideoLayer = this.FullScreenVideoPlayer.VideoLayer;
			this.FullScreenVideoPlayer.Controls.VideoView = player.VideoView;
			player.ShowController();
		}

		private void VideoPlayerFinish(VideoPlayer player)
		{
			// When a video ends, full screen is left before the finish is passed on to
			// subscribers.
			this.HideVideoFullScreen();
			if (this.VideoFinishHandler != null)
			{
				this.VideoFinishHandler(player);
			}
		}

		public void HideVideoFullScreen(object obj = null)
		{
			// The player is detached only when full screen is active. The flag is still reset
			// afterwards either way.
			if(this.FullScreenActivated)
			{
				this.CurrentPlayerFullScreen.VideoFinishHandler -= VideoFinishHandler;
				this.CurrentPlayerFullScreen.VideoLayer = null;
				this.CurrentPlayerFullScreen.HideController();
				this.CurrentPlayerFullScreen = null;
			}
			this.FullScreenActivated = false;
		}

		// Activates and shows sticky video, attach video to StickyVideoPlayer
		public void ShowStickyVideo(bool animated, bool fromTop = false)
		{
			// Does nothing when no answer video is playing. StickyVideoPlayer must already be set,
			// because its layer receives the video.
			if (this.CurrentPlayerPlaying != null)
			{
				if (this.StickyVideoActivateHandler != null)
				{
					// The view is notified before the layer swap, so it can start showing the
					// sticky player while the video moves.
					this.StickyVideoActivateHandler(true, animated, fromTop);
				}

				this.CurrentPlayerPlaying.VideoLayer = this.StickyVideoPlayer.VideoLayer;
				this.IsStickyVideoActivated = true;
			}
		}

		// Hides sticky video
		public void HideStickyVideo(bool animated, bool fromTop = false)
		{
			// Does nothing unless the sticky video is active, so repeated calls are harmless.
			if (this.IsStickyVideoActivated)
			{
				if (this.StickyVideoActivateHandler != null)
				{
					this.StickyVideoActivateHandler(false, animated, fromTop);
				}

				if (this.CurrentPlayerPlaying != null)
				{
					// Detach video from player
					this.CurrentPlayerPlaying.VideoLayer = null;
				}
				this.IsStickyVideoActivated = false;
			}
		}

		// Hides sticky video AND pauses it (used if someone skips it without putting in fullscreen)
		public void StopStickyVideo()
		{
			this.HideStickyVideo(false);

			if (this.CurrentPlayerPlaying != null)
			{
				this.CurrentPlayerPlaying.Pause();
			}
		}

		private void AnswerVideoStarted(ViewModels.Answer.VideoAnswerViewModel viewModel, VideoPlayer player)
		{
			// Finish and failure events are handled only while this player is current.
			// AnswerVideoStopped removes them again.
			player.VideoFinishHandler += VideoPlayerFinish;
			player.VideoFailed += VideoPlayerFail;
			// Only one answer video plays at a time. A different running player loses its layer
			// and is paused before the new one becomes current.
			if (this.CurrentPlayerPlaying != null && this.CurrentPlayerPlaying != player)
			{
				this.CurrentPlayerPlaying.VideoLayer = null;
				this.CurrentPlayerPlaying.Pause();
			}
			this.CurrentPlayerPlaying = player;
		}

		private void VideoPlayerFail(VideoView.VideoPlaybackStatus status)
		{
			if (this.VideoPlayerPlaybackFailHandler != null)
			{
				this.VideoPlayerPlaybackFailHandler(status);
			}
		}

		/// <summary>
		/// The video is also taken off the sticky player, and nothing is left marked as playing.
		/// </summary>
		private void AnswerVideoStopped(VideoAnswerViewModel view, VideoPlayer player)
		{
			// Dettach answer player from sticky video player when the video is stopped, or will leave sticky video
			player.VideoFinishHandler -= VideoPlayerFinish;
			player.VideoFailed -= VideoPlayerFail;
			this.HideStickyVideo(false);
			this.CurrentPlayerPlaying = null;
		}

		/// <summary>
		/// Focuses the circle.
		/// </summary>
		/// <param name="index">Index of circle to focus</param>
		public void FocusCircle(int index)
		{
			// Indexes past the end are clamped to the last circle: with three circles, index 5
			// focuses circle 2. An empty list gives -1, so no circle is focused. A negative index
			// also leaves every circle unfocused.
			index = Math.Min(index, this.AnswerCircles.Count-1);
			int i = 0;
			foreach (AnswerCircleViewModel answerCircle in this.AnswerCircles)
			{
				this.AnswerCircles[i].IsFocused = (i==index);
				++i;
			}
		}

		public void Detach()
		{
			// Removes the handlers added in the constructor, then lets each panel remove its own.
			this.Application.FolderChangeHandler -= this.FolderChanged;
			this.Application.Candidate.EvaluationsChangeHandler -= this.EvaluationsChanged;
			this.CommentPanelViewModel.Detach();
			this.EvaluationPanelViewModel.Detach();
			this.FolderPanelViewModel.Detach();
		}
	}
}
