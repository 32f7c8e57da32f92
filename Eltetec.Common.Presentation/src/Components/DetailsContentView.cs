/*
 * Base view for detail panes that holds a weak link to a master object and offers overridable
 * back-button and appearance hooks.
 */
using System;
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Components
{
    public abstract class DetailsContentView : ContentView
    {
        /// <summary>
        /// Weak, so this view does not keep the master alive; Target turns null once that object is
        /// collected.
        /// </summary>
        WeakReference _masterDetails;
        public object MasterDetails
        {
            get => _masterDetails.Target;
            set => _masterDetails = new WeakReference(value);
        }


        /// <summary>
        /// Returning false reports the press as not handled.
        /// </summary>
        public virtual bool OnBackButtonPressed()
        {
            return false;
        }


        public virtual void OnAppearing()
        {

        }

        public virtual void OnDisappearing()
        {

        }
    }
}
