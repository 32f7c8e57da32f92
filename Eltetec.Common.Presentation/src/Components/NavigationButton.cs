/*
 * A Button that, when tapped, asks the navigation manager of its page's view model to go to the
 * target named by NavigateTo, passing NavigationParameter.
 */
using Eltetec.Common.Presentation.ViewModels;
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Components
{
    public class NavigationButton : Button
    {
        #region NavigateTo
        public static readonly BindableProperty NavigateToProperty = BindableProperty.Create("NavigateTo", typeof(string), typeof(NavigationButton), null, BindingMode.OneWay, null, null);
        public string NavigateTo { 
            get { return (string)GetValue(NavigateToProperty); }
            set { SetValue(NavigateToProperty, value); }
        }
        #endregion
        #region NavigationParameter
        public static readonly BindableProperty NavigationParameterProperty = BindableProperty.Create("NavigationParameter", typeof(object), typeof(NavigationButton), null, BindingMode.OneWay, null, null);
        public object NavigationParameter { 
            get { return GetValue(NavigationParameterProperty); }
            set { SetValue(NavigationParameterProperty, value); }
        }
        #endregion
        
        public NavigationButton()
        {
            // The tap command is set here, so assigning Command later replaces the navigation
            // behaviour.
            Command = new Command(TappedCommand);
        }

        private void TappedCommand(object obj)
        {
            // Does nothing unless NavigateTo is set, an AdvancedContentPage ancestor exists, and
            // that page's binding context is a PageViewModel.
            if (NavigateTo != null && this.GetParent<AdvancedContentPage>() != null && this.GetParent<AdvancedContentPage>().BindingContext is PageViewModel)
            {
                var navManager = (this.GetParent<AdvancedContentPage>().BindingContext as BaseManagedPageViewModel).NavigationManager;
                // Passes the manager as its own second argument, along with the optional
                // parameter.
                navManager.NavigateTo(NavigateTo, navManager ,NavigationParameter);
            }
        }
    }
}
