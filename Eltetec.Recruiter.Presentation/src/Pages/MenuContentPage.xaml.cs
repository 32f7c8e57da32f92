/*
 * Code-behind for a menu page hosted in a MasterDetailPage: once its binding context is a
 * MenuViewModel, any action the view model reports closes the menu pane, and a click handler
 * forwards to the view model's bulletin display.
 */
using System;

using Eltetec.Recruiter.Presentation.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Eltetec.Recruiter.Presentation.Pages;

namespace Eltetec.Recruiter.Presentation.Pages
{
    public partial class MenuContentPage : ContentPage
    {
        public MenuContentPage()
        {
            InitializeComponent();
        }

        /// <inheritdoc />
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // The subscribed handler ignores the page name and only hides the parent's menu pane.
            if (BindingContext is MenuViewModel && BindingContext != null)
            {
                (BindingContext as MenuViewModel).ActionSelectionHandler += (pageName) =>
                {
                    (this.Parent as MasterDetailPage).IsPresented = false;
                };
            }
        }

        /// <summary>
        /// Requires the binding context to be a MenuViewModel.
        /// </summary>
        private void ShowBulletinClicked(object sender, EventArgs e)
        {
            (BindingContext as MenuViewModel).ShowBulletin();
        }
    }
}
