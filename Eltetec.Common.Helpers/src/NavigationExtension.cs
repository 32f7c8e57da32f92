using System.Linq;
using Xamarin.Forms;

namespace Eltetec.Common.Helpers
{
    public static class NavigationExtension
    {
        /// <summary>
        /// This method aims at bypassing the retro compatiblity problem with Xamarin's API.
        /// See https://github.com/xamarin/Xamarin.Forms/issues/3885 for more informations
        /// </summary>
        /// <param name="navigation"></param>
        /// <param name="newPage"></param>
        /// <param name="oldPage"></param>
        public static void ReplacePage(this INavigation navigation, Page newPage, Page oldPage)
        {
            navigation.InsertPageBefore(newPage, oldPage);
            navigation.RemovePage(oldPage);
        }

        /// <summary>
        /// This method replaces the current page.
        /// 
        /// When the push parameter is true, it first creates a fake page by replacing the current one
        /// and then pushes the new page. The difference is that this replacement prevents the app from
        /// poping to the previous page after the new one.
        /// 
        /// NOTE: This is a code smell. If this is used too many times there are retro compatible issues.
        /// Xamarin Forms is broken and this fix prevents bugs to show up, so feel free to use this carefully.
        /// Check the other ReplacePage() method for a more in-depth description of these retro compatibility issues.
        /// </summary>
        /// <param name="navigation">Navigation data, gotten from the current page context</param>
        /// <param name="newPage">The page to display next</param>
        /// <param name="push">Should the page be pushed instead of reaplced</param>
        public static void ReplaceCurrentPage(this INavigation navigation, Page newPage, bool push = true)
        {
            if (push)
            {
                // The current page is captured before the push, because Last() changes afterwards.
                var currentPage = navigation.NavigationStack.Last();

                // PushAsync is not awaited, so the removal runs while the push animation may still
                // be in progress.
                navigation.PushAsync(newPage);
                navigation.RemovePage(currentPage);
            }
            else
            {
                navigation.ReplacePage(newPage, navigation.NavigationStack.Last());
            }
        }
    }
}
