using Xamarin.Forms;

namespace Eltetec.Common.Presentation.ViewModels
{
    /// <summary>
    /// Base of every view model: a bindable object that keeps the navigation of the page it
    /// serves.
    /// </summary>
    public class ViewModel : BindableObject
    {
        public INavigation Navigation { get; }

        public ViewModel(INavigation navigation)
        {
            Navigation = navigation;
        }
    }
}
