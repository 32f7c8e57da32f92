/*
 * Code-behind for a requisite list view: the navigation bar's back button clears the view model's
 * IsVisible flag, and each list selection is reset at once.
 */
using Eltetec.Recruiter.Presentation.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Eltetec.Recruiter.Presentation.Content
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RequisiteListContentView : ContentView
    {
        public RequisiteListContentView()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates _editNavigationBar.
            _editNavigationBar.BackButtonPressedHandler += Cancel;
        }

        public void Cancel()
        {
            (BindingContext as RequisiteListViewModel).IsVisible = false;
        }

        /// <summary>
        /// Clearing SelectedItem lets the same row be selected again.
        /// </summary>
        private void RequisiteSelected(object sender, SelectedItemChangedEventArgs e)
        {
            ((ListView)sender).SelectedItem = null;
        }

    }
}
