using System;
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.ViewModels
{
    /// <summary>
    /// View model of a whole page; AdvancedContentPage forwards the back button, page appearing and
    /// application pause/resume to it. Every hook does nothing unless overridden.
    /// </summary>
    public class PageViewModel : ViewModel
    {
        public PageViewModel(INavigation navigation) : base(navigation)
        {
        }

        /// <summary>
        /// When true, the back button calls Cancel instead of leaving the page.
        /// </summary>
        public virtual bool IsCancellable => false;

        public virtual void Cancel()
        {
        }

        public virtual void PageAppearing(object sender, EventArgs e)
        {
        }

        public virtual void PageDisappearing(object sender, EventArgs e)
        {
        }

        public virtual void ApplicationPaused(object sender, EventArgs e)
        {
        }

        public virtual void ApplicationResumed(object sender, EventArgs e)
        {
        }
    }
}
