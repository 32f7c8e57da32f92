/*
 * Settings screen with its navigation bar hidden, bound to a view model that receives this page's
 * navigation.
 */
using Eltetec.Recruiter.Presentation.ViewModels;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.Pages
{
    public partial class SettingsPage : ContentPage
    {
        public SettingsPage()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            // Set before InitializeComponent, so the XAML's elements pick up this binding context
            // as they are created.
            BindingContext = new SettingsViewModel(Navigation);
            InitializeComponent();
        }
    }
}
