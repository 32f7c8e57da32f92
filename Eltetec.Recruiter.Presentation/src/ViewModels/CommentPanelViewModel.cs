/*
 * Backs the comment and opinion panel of one application. It subscribes to the application's
 * comment and opinion change events, rebuilds its comment view models when the comment text
 * changes, and tracks the current recruiter's opinion along with the up and down counts. Update
 * forces a re-sync after edits. Detach must undo the subscriptions once the panel is no longer
 * used. Adding comments and voting only send requests when the application is Evaluable.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Eltetec.Common.Helpers;
using Eltetec.Common.Helpers.Abstractions;
using Eltetec.Common.Presentation.ViewModels;
using Eltetec.Recruiter.Business.Models;
using Eltetec.Recruiter.Business.Service;
using Eltetec.Recruiter.Entities;
using Eltetec.Recruiter.Helpers;

using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.ViewModels
{
	public class CommentPanelViewModel : ViewModel
	{
		public CommentPanelViewModel(INavigation navigation, ApplicationModel application) : base (navigation)
		{
			Application = application;

			AddNewCommentCommand = new Command(AddComment);
			UpdateOpinionCommand = new Command (UpdateOpinion);

			// These handlers keep the panel updated while it lives; Detach removes both.
			application.CommentsChangeHandler += CommentsChanged;
			application.OpinionsChangeHandler += OpinionsChanged;
		}

		public void Update ()
		{
			// Passing Delete with no comment just reruns the change check, rebuilding the list
			// only if the content sum differs.
			CommentsChanged (null, ApplicationModel.Action.Delete);

			OnPropertyChanged ("NoCommentLabelVisible");
			OnPropertyChanged ("Application");

			// Passing null is fine, because OpinionsChanged reads everything from Application.
			OpinionsChanged (null);
		}

		public static readonly BindableProperty CommentsProperty = BindableProperty.Create("Comments", typeof(List<CommentViewModel>), typeof(CandidateDetailsViewModel), null);
		public static readonly BindableProperty EditedCommentProperty = BindableProperty.Create("EditedComment", typeof(CommentViewModel), typeof(CandidateDetailsViewModel), null);
		public static readonly BindableProperty CurrentOpinionProperty = BindableProperty.Create("CurrentOpinion", typeof(OpinionEntity), typeof(CandidateDetailsViewModel), null);

		/// <summary>
		/// Raised after an added comment's save task completes, whether it succeeded or failed.
		/// </summary>
		public event EventHandler CommentChangeHandler;

		public ApplicationModel Application { get; set; }

		public string NewCommentContent { get; set; }

		public System.Windows.Input.ICommand AddNewCommentCommand { get; private set; }

		public bool NoCommentLabelVisible
		{
			// Stays false until the list has been built once, so an unbuilt null list doesn't show
			// the empty label.
			get { return (Comments != null) && (Comments.Count == 0); }
		}

		public List<CommentViewModel> Comments
		{
			get { return (List<CommentViewModel>)GetValue(CommentsProperty); }
			private set { SetValue(CommentsProperty, value); }
		}

		public CommentViewModel EditedComment
		{
			get { return (CommentViewModel)GetValue(EditedCommentProperty); }
			set { SetValue(EditedCommentProperty, value); }
		}

		/// <summary>
		/// The sum of character codes is never negative, so -1 makes the first CommentsChanged call
		/// always build the list, even an empty one.
		/// </summary>
		private int _lastCommentHash = -1;
		private void AddComment()
		{
			// Nothing is sent when the text is empty or the application isn't evaluable, but the
			// editor is still cleared below.
			if (!string.IsNullOrEmpty(NewCommentContent) && Application.Evaluable)
			{
				// The new comment is stamped with the local time at which it was posted.
				CommentModel commentModel = new CommentModel(new CommentEntity.Builder() { Content = NewCommentContent, CreationDate = DateTime.Now }.Build());
				Application.AddComment(commentModel).ContinueWith(arg => {
					if (arg.IsFaulted)
					{
						Logger.Debug(arg.Exception.ToString());
					}

					if (CommentChangeHandler != null)
						CommentChangeHandler.Invoke(this, new EventArgs());
				});

				// Raised right away, before the save task completes.
				OnPropertyChanged("NoCommentLabelVisible");

				AnalyticsService.LogEvent ("AddComment", new Dictionary<string, string>
					{
						{ "ApplicationId", Application.Id.ToString () },
						{ "CandidateId", Application.Candidate.Id.ToString () }
					});
			}
			// Cleared, then notified, so the editor empties.
			NewCommentContent = "";
			OnPropertyChanged("NewCommentContent");
		}

		private void CommentsChanged(CommentModel comment, ApplicationModel.Action action)
		{
			// The check value adds up every character code of every comment: "ab" and "c" give 97
			// + 98 + 99 = 294.
			var currentHash = Application.Comments.Sum(c => c.Content.ToCharArray().Sum(character => character));
			if (currentHash != _lastCommentHash)
			{
				// New view models are created for all comments and ordered oldest first by
				// creation date.
				Comments = Application.Comments.Select(arg => new CommentViewModel(this, arg, base.Navigation)).OrderBy(arg => arg.CreationDate).ToList();
				}
			_lastCommentHash = currentHash;
		}

		public System.Windows.Input.ICommand UpdateOpinionCommand { get; private set; }
		private void OpinionsChanged(OpinionEntity opinion)
		{
			var recruiter = CurrentUserService.Instance.CurrentUser.CurrentRecruiter;

			// Leaves CurrentOpinion null when the current recruiter has not voted.
			CurrentOpinion = Application.Opinions.FirstOrDefault (arg => arg.Recruiter == recruiter.Entity);

			OnPropertyChanged("OpinionUpCount");
			OnPropertyChanged("OpinionDownCount");
		}

		private void UpdateOpinion(object opinion)
		{
			if (Application.Evaluable)
			{
				// The command parameter must be an integer string, such as "1" or "-1".
				var newOpinion = int.Parse (opinion as string);

				// Choosing the vote the application already holds as CurrentOpinion removes it.
				// Any other choice adds a new opinion for the current recruiter.
				if (Application.CurrentOpinion != null && Application.CurrentOpinion.Opinion == newOpinion) {
					Application.DeleteOpinion (Application.CurrentOpinion).ContinueWith (a => {
						if (a.IsFaulted) {
							Logger.Debug (a.Exception.ToString ());
						}
					});
				} else 
				{
					var recruiter = CurrentUserService.Instance.CurrentUser.CurrentRecruiter;
					Application.AddOpinion (new OpinionEntity (recruiter.Entity, newOpinion)).ContinueWith (a => {
						if (a.IsFaulted) {
							Logger.Debug (a.Exception.ToString ());
						}
					});
				}

				// Logged as soon as the request is sent, without waiting for its result.
				AnalyticsService.LogEvent ("UpdateOpinion", new Dictionary<string, string> 
				{
					{ "ApplicationId", Application.Id.ToString () },
					{ "CandidateId", Application.Candidate.Id.ToString () },
					{ "Opinion", newOpinion.ToString () }
				});
			}
		}

		public int OpinionUpCount
		{
			// Counts only opinions equal to exactly 1, while the CurrentOpinion flags below go by
			// sign; a null opinion list counts 0.
			get { return Application.Opinions != null ? Application.Opinions.Count(arg => arg.Opinion == 1) : 0; }
		}

		public int OpinionDownCount
		{
			get { return Application.Opinions != null ? Application.Opinions.Count(arg => arg.Opinion == -1) : 0; }
		}

		public bool CurrentOpinionUp
		{
			get { return CurrentOpinion != null && CurrentOpinion.Opinion > 0; }
		}

		public bool CurrentOpinionDown
		{
			get { return CurrentOpinion != null && CurrentOpinion.Opinion < 0; }
		}

		public OpinionEntity CurrentOpinion
		{
			get { return (OpinionEntity)GetValue(CurrentOpinionProperty); }
			set { 
				// The Up and Down flags derive from this value, so they are notified with it.
				SetValue(CurrentOpinionProperty, value); 

				OnPropertyChanged("CurrentOpinionUp");
				OnPropertyChanged("CurrentOpinionDown");
			}
		}

		/// <summary>
		/// Removes the two handlers added in the constructor, so the application stops updating
		/// this panel.
		/// </summary>
		public void Detach()
		{
			Application.CommentsChangeHandler -= CommentsChanged;
			Application.OpinionsChangeHandler -= OpinionsChanged;
		}
	}
}
