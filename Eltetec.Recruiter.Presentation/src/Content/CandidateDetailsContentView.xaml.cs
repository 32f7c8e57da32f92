/*
 * Code-behind for a candidate-details screen that holds a scrolling list of answers, a small
 * sticky video player and a full-screen video layer. When a view model is bound, the view gives it
 * the three video views and subscribes to six of its events; OnDisappearing removes those
 * subscriptions, detaches the view model and ends the 60-second refresh loop that OnAppearing
 * starts. Scrolling drives UpdateAnswersVisibility, which records on-screen answers in
 * _visibleAnswers and asks the view model to show or hide the sticky video when a playing answer
 * leaves or re-enters view. The view model's activation event then runs the sticky animations
 * defined here. Pan and tap handlers dismiss or expand video, and panel buttons toggle the view
 * model's PanelVisibility.
 */
using Eltetec.Common.Helpers;
using Eltetec.Common.Presentation.Components;
using Eltetec.Recruiter.Business.Models;
using Eltetec.Recruiter.Business.Service;
using Eltetec.Recruiter.Presentation.ViewModels;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.Content
{
	// Compiled: OnSizeAllocated reads the named fields, which the run-time loader sets only once
	// the whole tree is built.
	[Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class CandidateDetailsContentView : DetailsContentView
	{
		/// <summary>
		/// Set by OnAppearing and cleared by OnDisappearing; the refresh loop checks it before each
		/// wait and again after it, so no fetch runs if the view disappeared during the delay.
		/// </summary>
		public bool IsAppearing;
		/// <summary>
		/// Makes FullScreenPanUpdated ignore pan updates while the 200 ms dismiss slide runs, so a
		/// second dismissal is not started; it is cleared in that animation's continuation.
		/// </summary>
		private bool animationinProgress;

		public NavigationBar NavigationBar { get; private set; }

		/// <summary>
		/// X of the button that last opened a panel; the setter raises nothing, so each caller
		/// raises the change by name.
		/// </summary>
		public double PanelVisibleButtonLeft { get; private set; }

		/// <summary>
		/// Used as a set of the child indexes in AnswersList that are currently on screen, with
		/// each key stored as its own value; the IsVisibleOnScreen check keeps an index from being
		/// added twice, which SortedList.Add would reject with an exception.
		/// </summary>
		private System.Collections.Generic.SortedList<int, int> _visibleAnswers = new System.Collections.Generic.SortedList<int, int>();

		public CandidateDetailsContentView()
		{
            InitializeComponent();
            // The answer and navigation-bullet templates are built in code (CandidateDetailsContentView.Templates.cs).
            AnswersList.ItemTemplate = CreateAnswerTemplate();
            AnswerBulletsList.ItemTemplate = CreateNavigationBulletTemplate();
            this.NavigationBar = _navigationBar;
            // Starts the title shifted 100 down; UpdateTitleOffset replaces this with a value
            // derived from the scroll position.
            _navigationBar.TitleContent.TranslationY = 100;
			if (Device.Idiom == TargetIdiom.Tablet)
			{
                _navigationBar.LeftButton = null;
			}
		}

		public override void OnAppearing()
		{
            IsAppearing = true;
            // Not awaited, so OnAppearing returns at once while the loop keeps running until
            // IsAppearing turns false.
            RefreshPeriodically().ConfigureAwait(false);
		}

        private async Task RefreshPeriodically()
        {
            TimeSpan refreshDelay = TimeSpan.FromSeconds(60);
            while (IsAppearing)
            {
                // Each pass waits the full 60 s before fetching, so the first fetch comes a minute
                // after appearing, and the loop condition is only rechecked on the next wake-up.
                await Task.Delay(refreshDelay).ContinueWith(delegate (Task arg)
                {
                    if (this.IsAppearing)
                    {
                        (this.BindingContext as CandidateDetailsViewModel)?.FetchDetails();
                    }
                });
            }
        }

		public override void OnDisappearing()
		{
			this.IsAppearing = false;
			// Undoes the six subscriptions that OnBindingContextChanged added, then detaches the
			// view model.
			if (this.BindingContext is CandidateDetailsViewModel)
			{
                (this.BindingContext as CandidateDetailsViewModel).FullScreenEnableHandler -= FullScreenEnabled;
                (this.BindingContext as CandidateDetailsViewModel).FullScreenDisableHandler -= FullScreenDisabled;
                (this.BindingContext as CandidateDetailsViewModel).VideoFinishHandler -= VideoFinished;
                (this.BindingContext as CandidateDetailsViewModel).StickyVideoActivateHandler -= StickyVideoActivateChanged;
                (this.BindingContext as CandidateDetailsViewModel).VideoPlayerPlaybackFailHandler -= HandleVideoPlayerPlaybackFailed;
                (this.BindingContext as CandidateDetailsViewModel).LoadingFailHandler -= LoadingFailed;
                (this.BindingContext as CandidateDetailsViewModel).Detach();
			}
		}

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();
			// Any non-null context is treated as a CandidateDetailsViewModel; the handlers added
			// here are removed only in OnDisappearing.
			if (this.BindingContext != null)
			{
                (this.BindingContext as CandidateDetailsViewModel).StickyVideoPlayer = this.StickyVideoPlayer;
                (this.BindingContext as CandidateDetailsViewModel).FullScreenVideoPlayer = this.FullScreenVideoPlayer;
                (this.BindingContext as CandidateDetailsViewModel).FullScreenLayer = this.FullScreenLayer;
                (this.BindingContext as CandidateDetailsViewModel).FullScreenEnableHandler += FullScreenEnabled;
                (this.BindingContext as CandidateDetailsViewModel).FullScreenDisableHandler += FullScreenDisabled;
                (this.BindingContext as CandidateDetailsViewModel).VideoFinishHandler += VideoFinished;
                (this.BindingContext as CandidateDetailsViewModel).StickyVideoActivateHandler += StickyVideoActivateChanged;
                (this.BindingContext as CandidateDetailsViewModel).VideoPlayerPlaybackFailHandler += HandleVideoPlayerPlaybackFailed;
                (this.BindingContext as CandidateDetailsViewModel).LoadingFailHandler += LoadingFailed;
			}
		}

        /// <summary>
        /// Every branch ends the same way: once the alert closes, the details page is popped. The
        /// pop is posted back to the main thread because the ContinueWith continuation is not bound
        /// to it.
        /// </summary>
        private void LoadingFailed(ApplicationModel.LoadingError error)
        {
            Device.BeginInvokeOnMainThread(delegate
            {
                if (error == ApplicationModel.LoadingError.Forbidden)
                {
                    // A user with more than one recruiter gets the switch-account alert; a null or
                    // single-entry list falls through to the access-forbidden alert.
                    if (CurrentUserService.Instance.CurrentUser.Recruiters != null && CurrentUserService.Instance.CurrentUser.Recruiters.Count > 1)
                    {
                        // The bool the alert returns is not read, so both buttons lead to the same
                        // pop.
                        App.Current.DisplayLocalizedAlert("applications_details.switchaccount_error.title", "applications_details.switchaccount_error.content", "applications_details.switchaccount_error.button_switch", "applications_details.switchaccount_error.button_cancel").ContinueWith(delegate (Task<bool> arg)
                        {
                            Device.BeginInvokeOnMainThread(delegate
                            {
                                (this.MasterDetails as FullMasterDetailsPage<CandidateDetailsContentView>).PopDetails();
                            });
                        });
                    }
                    else
                    {
                        App.Current.DisplayLocalizedAlert("applications_details.accessforbidden_error.title", "applications_details.accessforbidden_error.content", "applications_details.accessforbidden_error.button").ContinueWith(delegate (Task arg)
                        {
                            Device.BeginInvokeOnMainThread(delegate
                            {
                                (this.MasterDetails as FullMasterDetailsPage<CandidateDetailsContentView>).PopDetails();
                            });
                        });
                    }
                }
                else
                {
                    App.Current.DisplayLocalizedAlert("applications_details.loading_error.title", "applications_details.loading_error.content", "applications_details.loading_error.button").ContinueWith(delegate (Task arg)
                    {
                        Device.BeginInvokeOnMainThread(delegate
                        {
                            (this.MasterDetails as FullMasterDetailsPage<CandidateDetailsContentView>).PopDetails();
                        });
                    });
                }
            });
        }

        private void HandleVideoPlayerPlaybackFailed(VideoView.VideoPlaybackStatus status)
        {
            System.Collections.Generic.Dictionary<string, string> dictionary = new System.Collections.Generic.Dictionary<string, string>();
            // A null status message is logged as an empty Reason.
            dictionary["Reason"] = ((status.Message == null) ? "" : status.Message);
            AnalyticsService.LogEvent("VideoPlayerPlaybackFailed", dictionary);
            Device.BeginInvokeOnMainThread(delegate
            {
                App.Current.DisplayLocalizedAlert("applications_details.video_error.title", "applications_details.video_error.content", "applications_details.video_error.button");
            });
        }

		/// <summary>
		/// Routes the view model's activation event to the local animations; fromTop chooses the
		/// edge the player moves to or from.
		/// </summary>
		private async void StickyVideoActivateChanged(bool activated, bool animated, bool fromTop)
		{
			if (activated)
			{
				await this.ShowStickyVideo(animated, fromTop);
			}
			else
			{
				await this.HideStickyVideo(animated, fromTop);
			}
		}

		private void VideoFinished(VideoPlayer player)
		{
		}

		/// <summary>
		/// Allows landscape, logs the event and hides the master pane when the view sits inside a
		/// FullMasterDetailsPage.
		/// </summary>
		private void FullScreenEnabled()
		{
			OrientationControllerService.EnableLandscapeMode();
            AnalyticsService.LogEvent("EnterFullScreen", null);
			FullMasterDetailsPage<CandidateDetailsContentView> parent = this.GetParent<FullMasterDetailsPage<CandidateDetailsContentView>>();
			if (parent != null)
			{
				parent.HideMaster();
			}
		}

		/// <summary>
		/// Reverses FullScreenEnabled. Then, if a video is still current and its answer is scrolled
		/// out of view, it shows the sticky player without animation, at the edge that
		/// AnswerIsVisible reports.
		/// </summary>
		private void FullScreenDisabled()
		{
			OrientationControllerService.DisableLandscapeMode();
			AnalyticsService.LogEvent("ExitFullScreen", null);
			FullMasterDetailsPage<CandidateDetailsContentView> parent = this.GetParent<FullMasterDetailsPage<CandidateDetailsContentView>>();
			if (parent != null)
			{
				parent.ShowMaster();
			}
			if ((this.BindingContext as CandidateDetailsViewModel).CurrentPlayerPlaying != null)
			{
				AnswerContentView answerView = (this.BindingContext as CandidateDetailsViewModel).CurrentPlayerPlaying.GetParent<AnswerContentView>();
                bool fromTop;
                if (!AnswerIsVisible(answerView, out fromTop))
				{
					(this.BindingContext as CandidateDetailsViewModel).ShowStickyVideo(false, fromTop);
				}
			}
		}

		protected override void OnSizeAllocated(double width, double height)
		{
			base.OnSizeAllocated(width, height);
			// Size changes alter the visible window that AnswerIsVisible measures, so visibility
			// is recomputed.
			this.UpdateAnswersVisibility();
		}

		/// <summary>
		/// The window runs from ScrollY to ScrollY + Height − 55 in content coordinates, and any
		/// overlap counts as visible. With ScrollY 200 and Height 600 the window is 200..745. An
		/// answer spanning 700..1000 overlaps it; 1000−200=800 is not less than 745−700=45, so
		/// fromTop is false because the answer sits nearer the bottom. For an answer out of view,
		/// fromTop is true when it lies above the window (0..150 gives 0 &lt; 745) and false when
		/// it lies below.
		/// </summary>
		private bool AnswerIsVisible(AnswerContentView answerView, out bool fromTop)
		{
			double scrollY = AnswerScrollView.ScrollY;
			double visibleBottom = scrollY + AnswerScrollView.Height - 55.0;
            Rectangle relativeBounds = answerView.GetRelativeBounds(AnswerScrollView);
            double answerTop = relativeBounds.Y;
			double answerBottom = relativeBounds.Y + relativeBounds.Height;
			if (answerBottom > scrollY && answerTop < visibleBottom)
			{
				fromTop = (answerBottom - scrollY < visibleBottom - answerTop);
			}
			else
			{
				fromTop = (answerTop < visibleBottom);
			}
			return answerBottom > scrollY && answerTop < visibleBottom;
		}

		/// <summary>
		/// Only children that are AnswerView are checked, and work is done only when
		/// IsVisibleOnScreen changes. When a playing video answer scrolls back into view, the
		/// sticky player is hidden with animation; when it scrolls out, the sticky player is shown.
		/// Indexes come from IndexOf over all children, so other kinds of children still take up
		/// index positions.
		/// </summary>
		private void UpdateAnswersVisibility()
		{
			System.Collections.Generic.IList<View> children = this.AnswersList.Children;
			using (System.Collections.Generic.IEnumerator<View> enumerator = children.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					View current = enumerator.Current;
					if (current is AnswerView)
					{
						AnswerContentView answerContentView = (current as AnswerView).FindAnswerContent();
                        bool fromTop;
						if (this.AnswerIsVisible(answerContentView, out fromTop))
						{
							if (!answerContentView.IsVisibleOnScreen)
							{
                                _visibleAnswers.Add(children.IndexOf(current), children.IndexOf(current));
                                answerContentView.IsVisibleOnScreen = true;
                                if (answerContentView is VideoAnswerView && (answerContentView as VideoAnswerView).IsVideoPlaying())
								{
                                    (this.BindingContext as CandidateDetailsViewModel).HideStickyVideo(true, fromTop);
								}
							}
						}
                        else if (answerContentView.IsVisibleOnScreen)
                        {
                            _visibleAnswers.Remove(children.IndexOf(current));
                            answerContentView.IsVisibleOnScreen = false;
                            if (answerContentView is VideoAnswerView && (answerContentView as VideoAnswerView).IsVideoPlaying())
                            {
                                (this.BindingContext as CandidateDetailsViewModel).ShowStickyVideo(true, fromTop);
                            }
                        }
					}
				}
			}
		}

		/// <summary>
		/// Returns early if the current player is not ready.
		/// </summary>
		private async Task ShowStickyVideo(bool animated = false, bool fromTop = true)
		{
			if (!(this.BindingContext as CandidateDetailsViewModel).CurrentPlayerPlaying.IsReady)
			{
				return;
			}
			// Keeps the video's aspect ratio at the container's requested height. For example, a
			// 1280×720 video at HeightRequest 90 gives a width of 1280×(90/720)=160.
			this.StickyVideoContainer.WidthRequest = (this.BindingContext as CandidateDetailsViewModel).CurrentPlayerPlaying.VideoSize.Width * (this.StickyVideoContainer.HeightRequest / (this.BindingContext as CandidateDetailsViewModel).CurrentPlayerPlaying.VideoSize.Height);
			this.StickyVideoContainer.IsVisible = true;
            Rectangle layoutBounds = AbsoluteLayout.GetLayoutBounds(StickyVideoContainer);
            // Keeps X and size and sets Y to 0 for the top edge or 0.9 for the bottom.
            AbsoluteLayout.SetLayoutBounds(StickyVideoContainer, new Rectangle(layoutBounds.X, fromTop ? 0.0 : 0.9, layoutBounds.Width, layoutBounds.Height));
			if (animated)
			{
                // The player starts at 2.5× scale, 100 to the right, and one player height plus
                // its Y beyond the chosen edge. Scale and slide then run together in 100 ms.
                StickyVideoPlayer.Scale = 2.5;
                StickyVideoPlayer.TranslationX = 100;
                StickyVideoPlayer.TranslationY = ((StickyVideoPlayer.Height + StickyVideoPlayer.Y) * (fromTop ? -1.0 : 1.0));
				if (fromTop)
				{
					// For example, a Height of 90 and a Y of 10 from the top give −100 + 50 = −50.
					StickyVideoPlayer.TranslationY += 50.0;
				}
				await Task.WhenAll(new Task<bool>[]
				{
                    StickyVideoPlayer.ScaleTo(1, 100u, null),
                    StickyVideoPlayer.TranslateTo(0, 0, 100u, null)
				});
			}
			else
			{
                StickyVideoPlayer.Scale = 1.0;
                StickyVideoPlayer.TranslationX = 0.0;
                StickyVideoPlayer.TranslationY = 0.0;
			}
		}

		/// <summary>
		/// Mirrors ShowStickyVideo by animating out to its starting scale and offsets, without the
		/// 50 adjustment. The container is hidden only after both animations finish.
		/// </summary>
		private async Task HideStickyVideo(bool animated = false, bool fromTop = true)
		{
			if (!(this.BindingContext as CandidateDetailsViewModel).CurrentPlayerPlaying.IsReady)
			{
				return;
			}
			if (animated)
			{
				await Task.WhenAll(new Task<bool>[]
				{
                    StickyVideoPlayer.ScaleTo(2.5, 100u, null),
                    StickyVideoPlayer.TranslateTo(100.0, (StickyVideoPlayer.Height + StickyVideoPlayer.Y) * (fromTop? -1.0 : 1.0), 100u, null)
				});
			}
			this.StickyVideoContainer.IsVisible = false;
		}

		private void AnswersScrolled(object sender, ScrolledEventArgs e)
		{
			this.UpdateAnswersVisibility();
			this.UpdateTitleOffset(e.ScrollY);
            this.UpdateScrollIndicator(e.ScrollY);
		}

		/// <summary>
		/// Places the title below the bar by the header's unscrolled offset plus the bar height
		/// minus a platform offset, floored at 0. For example, with TitleHeader.Y 120, bar height
		/// 64 and iOS 28: scroll 0 gives 156, and scroll 200 gives max(0, −44)=0.
		/// </summary>
		private void UpdateTitleOffset(double scrollY)
		{
			double platformOffset = 28.0;
			if (Device.RuntimePlatform == Device.Android)
			{
				platformOffset = 17.0;
			}
			this.NavigationBar.TitleContent.TranslationY = System.Math.Max(0.0, this.TitleHeader.Y - scrollY + this.NavigationBar.Height - platformOffset);
		}

        /// <summary>
        /// Maps the scroll fraction to an answer index. For example, content 3000 with viewport 600
        /// gives a range of 2400, scrollY 1200 gives 0.5, and 6 answers give floor(3)=3. The cap of
        /// 0.99 keeps the index below Count. A circle is focused only when that index is in
        /// _visibleAnswers.
        /// </summary>
        private void UpdateScrollIndicator(double scrollY)
        {
            CandidateDetailsViewModel candidateDetailsViewModel = this.BindingContext as CandidateDetailsViewModel;
            if(candidateDetailsViewModel != null && candidateDetailsViewModel.Application != null && candidateDetailsViewModel.Application.Candidate != null && candidateDetailsViewModel.Application.Candidate.Answers != null)
            {
                // value between 0 and 1
                double scrollValue = System.Math.Min(scrollY / (AnswerScrollView.ContentSize.Height - AnswerScrollView.Height), 0.99);
                // make sure value no negative
                scrollValue = System.Math.Max(scrollValue, 0.0);
                int focusAnswer = (int)System.Math.Floor(scrollValue * candidateDetailsViewModel.Application.Candidate.Answers.Count);
                if (candidateDetailsViewModel.AnswerCircles != null && _visibleAnswers.ContainsKey(focusAnswer))
                {
                    candidateDetailsViewModel.FocusCircle(_visibleAnswers[focusAnswer]);
                }
            }
        }

		/// <summary>
		/// The full-screen layer follows vertical drags and snaps back within 200 ms on release.
		/// Once the layer is more than 100 off while full screen is active, it slides off screen in
		/// the drag's direction by the main page height. It then resets, leaves full screen and
		/// pauses the video. The check reads the previous TranslationY, so dismissal starts on the
		/// update after the threshold is passed.
		/// </summary>
		private void FullScreenPanUpdated(object sender, PanUpdatedEventArgs e)
		{
			View view = this.FullScreenLayer;
			if (this.animationinProgress)
			{
				return;
			}
			if (e.StatusType == GestureStatus.Completed)
			{
				view.TranslateTo(0.0, 0.0, 200u, null);
				return;
			}
			if (e.StatusType == GestureStatus.Running)
			{
				if (System.Math.Abs(view.TranslationY) > 100.0 && (this.BindingContext as CandidateDetailsViewModel).FullScreenActivated)
				{
					this.animationinProgress = true;
					// Captured before the slide, so the pause targets the player that was current
					// when the dismissal began.
					VideoPlayer currentVideo = (this.BindingContext as CandidateDetailsViewModel).CurrentPlayerPlaying;
					view.TranslateTo(0.0, System.Math.Sign(view.TranslationY) * Application.Current.MainPage.Height, 200u, null).ContinueWith(delegate (Task<bool> arg)
					{
                        this.animationinProgress = false;
                        Device.BeginInvokeOnMainThread(delegate
						{
                            view.TranslationY = 0.0;
                            CandidateDetailsViewModel viewModel = this.BindingContext as CandidateDetailsViewModel;
							if (viewModel != null)
							{
                                viewModel.HideVideoFullScreen(null);
								if (currentVideo != null)
								{
                                    currentVideo.Pause();
								}
							}
						});
					});
					return;
				}
				view.TranslationY = e.TotalY;
			}
		}

		/// <summary>
		/// Only leftward drags move the player. Releasing after more than 20 to the left resets it
		/// and stops the sticky video through the view model; a smaller drag animates it back.
		/// </summary>
		private void StickyVideoPanUpdated(object sender, PanUpdatedEventArgs e)
		{
			if (e.StatusType == GestureStatus.Completed)
			{
                if (StickyVideoPlayer.TranslationX < -20)
                {
                    StickyVideoPlayer.TranslationX = 0;
                    (this.BindingContext as CandidateDetailsViewModel).StopStickyVideo();
                }
                else
                {
                    StickyVideoPlayer.TranslateTo(0.0, 0.0, 200u, null);
                }
				return;
			}
			if (e.StatusType == GestureStatus.Running && e.TotalX < 0.0)
			{
                StickyVideoPlayer.TranslationX = e.TotalX;
			}
		}

		/// <summary>
		/// A tap hides the sticky player without animation and asks the view model to open the
		/// current player full screen.
		/// </summary>
		private void StickyVideoTapped(object sender, EventArgs e)
		{
			if ((this.BindingContext as CandidateDetailsViewModel).CurrentPlayerPlaying != null)
			{
				(this.BindingContext as CandidateDetailsViewModel).HideStickyVideo(false, false);
				(this.BindingContext as CandidateDetailsViewModel).VideoFullScreenAsked((this.BindingContext as CandidateDetailsViewModel).CurrentPlayerPlaying);
			}
		}

		private void ShowCommentPanel(object sender, EventArgs e)
		{
			this.ShowOrDisplayPanel(CandidateDetailsViewModel.PanelVisibilityStatus.Comments);
            // Records the tapped button's X so the panel can be placed against it.
            PanelVisibleButtonLeft = (sender as View).X;
            OnPropertyChanged("PanelVisibleButtonLeft");
		}

		private void ShowEvaluationPanel(object sender, EventArgs e)
		{
            // The evaluation button does nothing unless evaluation is enabled.
            if ((this.BindingContext as CandidateDetailsViewModel).IsEvaluationEnabled)
            {
                this.ShowOrDisplayPanel(CandidateDetailsViewModel.PanelVisibilityStatus.Evaluation);
                PanelVisibleButtonLeft = (sender as View).X;
                OnPropertyChanged("PanelVisibleButtonLeft");
            }
		}

		private void ShowFolderPanel(object sender, EventArgs e)
		{
			this.ShowOrDisplayPanel(CandidateDetailsViewModel.PanelVisibilityStatus.Folder);
            PanelVisibleButtonLeft = (sender as View).X;
            OnPropertyChanged("PanelVisibleButtonLeft");
		}

		private void HideAnyPanel(object sender, EventArgs e)
		{
			(this.BindingContext as CandidateDetailsViewModel).PanelVisibility = CandidateDetailsViewModel.PanelVisibilityStatus.None;
		}

		/// <summary>
		/// Acts as a toggle: the button of the panel already open closes it, and any other status
		/// switches to that panel directly.
		/// </summary>
		protected void ShowOrDisplayPanel(CandidateDetailsViewModel.PanelVisibilityStatus status)
		{
			if ((this.BindingContext as CandidateDetailsViewModel).PanelVisibility != status)
			{
				(this.BindingContext as CandidateDetailsViewModel).PanelVisibility = status;
				return;
			}
			(this.BindingContext as CandidateDetailsViewModel).PanelVisibility = CandidateDetailsViewModel.PanelVisibilityStatus.None;
		}

		/// <summary>
		/// Sets IsAnswersLoaded once the list holds at least one answer; nothing here sets it back
		/// to false.
		/// </summary>
		private void AnswerListLayoutChanged(object sender, EventArgs e)
		{
			if ((this.BindingContext as CandidateDetailsViewModel).Answers != null && (this.BindingContext as CandidateDetailsViewModel).Answers.Count > 0)
			{
				(this.BindingContext as CandidateDetailsViewModel).IsAnswersLoaded = true;
			}
		}
	}
}
