/*
 * Code-behind for a search screen that hands UI events to the SearchViewModel in its
 * BindingContext: the back button stops searching, tapping a campaign searches by its name, and
 * tapping a candidate runs that row's own selection command.
 */
using System;
using Eltetec.Common.Helpers;
using Eltetec.Recruiter.Presentation.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Eltetec.Recruiter.Presentation.Content
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchContentView
    {
        public SearchContentView()
        {
            InitializeComponent();
            NavigationBar.BackButtonPressedHandler += () => (BindingContext as SearchViewModel).StopSearching();
            // Clearing the selection lets the same row be selected again and keeps it from staying
            // highlighted.
            CandidateList.ItemSelected += (sender, e) => ((ListView)sender).SelectedItem = null;
        }

        private void CampaignSelected(object sender, EventArgs e)
        {
            AnalyticsService.LogEvent("SelectAutoSearch");
            (BindingContext as SearchViewModel).SearchText = ((sender as Element).BindingContext as CampaignItemListViewModel).Model.Name;
            (BindingContext as SearchViewModel).Search();
            // Removing focus closes the keyboard once the campaign search has started.
            SearchBar.Unfocus();
        }

        private void CandidateItemTapped(object sender, ItemTappedEventArgs e)
        {
            (e.Item as CandidateItemListViewModel).CandidateSelectionCommand.Execute(e.Item);
        }

        /// <summary>
        /// Runs for each row as it comes into view; an item of another type reaches the view model
        /// as null.
        /// </summary>
        private void ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            (BindingContext as SearchViewModel).ItemListAppearing(e.Item as CandidateItemListViewModel);
        }
    }
}
