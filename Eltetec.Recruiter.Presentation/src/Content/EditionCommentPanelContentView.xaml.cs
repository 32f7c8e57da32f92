/*
 * Backs a Xamarin.Forms comment-editing view: pressing its navigation bar's back button runs
 * Cancel, which clears the bound view model's edited comment.
 */
using Eltetec.Common.Presentation.Components;
using Eltetec.Recruiter.Presentation.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Eltetec.Recruiter.Presentation.Content
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditionCommentPanelContentView : ContentView
    {
        public EditionCommentPanelContentView()
        {
            InitializeComponent();
            // This comes after InitializeComponent, because that call loads the XAML and creates
            // _editNavigationBar.
            _editNavigationBar.BackButtonPressedHandler += Cancel;
		}

		public void Cancel()
		{
			(this.BindingContext as CommentPanelViewModel).EditedComment = null;
        }
        
    }
}
