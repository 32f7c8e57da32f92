using Eltetec.Common.Presentation.ViewManager;
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.ViewModels
{
    /// <summary>
    /// Page view model whose page navigates by feature name through a navigation manager.
    /// </summary>
    public class BaseManagedPageViewModel : PageViewModel
    {
        public INavigationManager NavigationManager { get; }

        public BaseManagedPageViewModel(INavigation navigation, INavigationManager navigationManager) : base(navigation)
        {
            NavigationManager = navigationManager;
        }
    }
}
