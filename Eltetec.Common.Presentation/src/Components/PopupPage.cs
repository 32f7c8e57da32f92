/*
 * A base popup page with a transparent background that does not close on background taps, and that
 * tells an IPopupViewModel binding context when the page disappears.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Components
{
    public abstract class PopupPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        public PopupPage() : base()
        {
            BackgroundColor = Color.Transparent;
            CloseWhenBackgroundIsClicked = false;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // OnClosed is called after the base handling; binding contexts of any other type are
            // ignored.
            if (BindingContext is Eltetec.Common.Presentation.ViewModels.IPopupViewModel) {
                (BindingContext as Eltetec.Common.Presentation.ViewModels.IPopupViewModel).OnClosed();
            }
        }
        
    }
}
