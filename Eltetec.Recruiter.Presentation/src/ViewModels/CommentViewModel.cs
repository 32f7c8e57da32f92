/*
 * Shows a single comment inside a CommentPanelViewModel and drives its editing. ShowContextualMenu
 * saves the current text and marks this comment as the parent's EditedComment. Edits change the
 * model's content immediately. Cancel restores the saved text, Update saves the new text and rolls
 * it back if the save fails, and Delete removes the comment. Each of the three commands then
 * clears the parent's EditedComment.
 */
using System.Diagnostics;
using Eltetec.Common.Helpers;
using Eltetec.Common.Presentation.ViewModels;
using Eltetec.Recruiter.Business.Models;
using Eltetec.Recruiter.Business.Service;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.ViewModels
{
	public class CommentViewModel : ViewModel
	{
		private CommentPanelViewModel _parentViewModel;
		private string _contentBeforeEdition;

		public CommentModel Comment { get; private set; }

		public Command ShowContextualMenuCommand { get; set; }

		public bool IsUpdatable {
			// Only the author can edit, and a comment whose Id is 0 can't be edited even by its
			// author.
			get { return Comment.Id != 0 && IsOwnByUser; }
		}

		public string Content {
			get => this.Comment.Content;
			set
			{
				// Changes the model content immediately without saving; UpdateCommand persists it,
				// CancelEditCommand puts the content from before the edition back.
				Comment.UpdateContent(value);
				OnPropertyChanged("Content");
			}
		}

		public DateTime CreationDate {
			get { return Comment.CreationDate; }
		}

		public string RecruiterName {
			get { return Comment.Recruiter.Name; }
		}

		public LayoutOptions Side {
			// The user's own comments sit at the end side of the panel; other recruiters' comments
			// sit at the start.
			get { return !IsOwnByUser ? LayoutOptions.Start : LayoutOptions.End; }
		}

		public TextAlignment Alignment {
			get { return !IsOwnByUser ? TextAlignment.Start : TextAlignment.End; }
		}

		public bool IsOwnByUser {
			get { return Comment.Recruiter.Id == CurrentUserService.Instance.CurrentUser.CurrentRecruiter.Id; }
		}

		public Command DeleteCommand { get; set; }
		public Command CancelEditCommand { get; set; }
		public Command UpdateCommand { get; set; }

		public CommentViewModel(CommentPanelViewModel parentViewModel, 
		                        CommentModel model, 
		                        INavigation navigation) : base (navigation)
		{
			Comment = model;
			_parentViewModel = parentViewModel;

			ShowContextualMenuCommand = new Command ((obj) => {
				// Long-pressing someone else's comment does nothing.
				if (IsUpdatable)
					ShowContextualMenu ();
			});
			DeleteCommand = new Command((obj) => {
				Delete(); 
				// Editing ends at once; the removal finishes in the background, and any failure is
				// only logged.
				_parentViewModel.EditedComment = null;
			});
			CancelEditCommand = new Command((obj) => {
				Content = _contentBeforeEdition;
				_parentViewModel.EditedComment = null;
			});
			UpdateCommand = new Command((obj) => {
				Update (this.Content); 
				_parentViewModel.EditedComment = null;
			});
		}

		public void ShowContextualMenu()
		{
			// This saved text is what CancelEditCommand and a failed Update restore.
			_contentBeforeEdition = Content;
			_parentViewModel.EditedComment = this;
		}

		public void Delete()
		{
			AnalyticsService.LogEvent ("DeleteComment", new Dictionary<string, string> { { "ApplicationId", _parentViewModel.Application.Id.ToString() }, { "CommentId", Comment.Id.ToString() } });

			_parentViewModel.Application.RemoveComment(Comment).ContinueWith (arg => {
				if (arg.IsFaulted)
				{
					Logger.Debug(arg.Exception.ToString());
				}
			});
		}

		public void Update(string newContent)
		{
			AnalyticsService.LogEvent ("UpdateComment", new Dictionary<string, string> { { "ApplicationId", _parentViewModel.Application.Id.ToString() }, { "CommentId", Comment.Id.ToString() } });
			// Local content is changed before the save; if the save fails, the content from
			// before the edition is put back.
			var contentBeforeEdition = _contentBeforeEdition;
			Comment.UpdateContent(newContent);
			_parentViewModel.Application.UpdateComment(Comment).ContinueWith (arg => {
				if (arg.IsFaulted)
				{
					Logger.Debug(arg.Exception.ToString());
					// The rollback runs on the main thread, then asks the parent to re-sync its
					// comment list and opinions.
					Device.BeginInvokeOnMainThread(() => {
						Content = contentBeforeEdition;
						_parentViewModel.Update();
					});
				}
			});
		}
	}
}
