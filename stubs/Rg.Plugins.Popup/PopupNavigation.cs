// Stand-in for Rg.Plugins.Popup.Services.PopupNavigation (Rg.Plugins.Popup, not served here): popups go on the application's modal stack.
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    public class PopupNavigation
    {
        public static PopupNavigation Instance { get; } = new PopupNavigation();

        public Task PushAsync(PopupPage page)
        {
            return Application.Current.MainPage.Navigation.PushModalAsync(page);
        }
    }
}
