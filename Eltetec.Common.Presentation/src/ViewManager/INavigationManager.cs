namespace Eltetec.Common.Presentation.ViewManager
{
    public interface INavigationManager
    {
        /// <summary>
        /// Opens the page registered under featureName; navManager is handed on to the page's view
        /// model so it can navigate further.
        /// </summary>
        void NavigateTo(string featureName, INavigationManager navManager, object parameter);
    }
}
