/*
 * Moves this panel up above the on-screen keyboard and keeps its comment list scrolled to the
 * bottom. Keyboard show and hide messages from the app set TranslationY to minus the keyboard
 * height, or back to zero. Content size changes and the bound view model's comment-change event
 * both queue a scroll to the end on the main thread.
 */
using System;
using Eltetec.Recruiter.DataAccess;
using Xamarin.Forms.Xaml;
using Eltetec.Recruiter.Presentation.ViewModels;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.Content
{
    public partial class CommentPanelContentView : ContentView
    {
        public CommentPanelContentView()
        {
            InitializeComponent();

            // Only messages sent by App.Current are handled.
            MessagingCenter.Subscribe<App, double>(this, App.ShowKeyboardEvent, (obj, height) => {
                TranslationY = -height;
            }, App.Current);

            MessagingCenter.Subscribe<App>(this, App.HideKeyboardEvent, obj => TranslationY = 0, App.Current);


            // New or resized comments grow the content, so the list jumps to the newest one
            // without animation.
            CommentsScrollView.Content.SizeChanged += (sender, e) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    ScrollCommentToLast();
                });
            };
        }





        /// <summary>
        /// The view model whose comment changes this panel follows.
        /// </summary>
        private CommentPanelViewModel _viewModel;

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // The handler moves from the previous view model to the new one, so setting the same
            // one again adds no second handler.
            if (_viewModel != null)
            {
                _viewModel.CommentChangeHandler -= CommentChangeHandler;
            }
            _viewModel = BindingContext as CommentPanelViewModel;
            if (BindingContext != null)
            {
                (BindingContext as CommentPanelViewModel).CommentChangeHandler += CommentChangeHandler;

            }
        }

        private void ScrollCommentToLast(bool animated = false)
        {
            // The target is content height minus viewport height plus 10, so a content height of
            // 800 in a 300 viewport scrolls to 510. The returned task is not awaited.
            CommentsScrollView.ScrollToAsync(0, CommentsScrollView.Content.Height - CommentsScrollView.Height + 10, animated).ConfigureAwait(false);           
        }

        private void CommentChangeHandler(object sender, EventArgs e)
        {
            // The animated scroll runs on the main thread, whatever thread raised the event.
            Device.BeginInvokeOnMainThread(() =>
            {
                ScrollCommentToLast(animated:true);
            });
        }

    }
}
