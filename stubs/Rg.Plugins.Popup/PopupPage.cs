// Stand-in for Rg.Plugins.Popup.Pages.PopupPage (Rg.Plugins.Popup, not served here): a content page shown modally.
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        /// <summary>
        /// Whether a tap outside the content should close the popup; read by whatever renders it.
        /// </summary>
        public bool CloseWhenBackgroundIsClicked { get; set; } = true;
    }
}
