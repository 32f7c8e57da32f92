using System;

namespace Eltetec.Common.Presentation.ViewModels
{
    /// <summary>
    /// This interface is used on popup viewmodels 
    /// Popup view models modern will be closed when the show method are called on popupservice
    /// important is to use the Closed eventhandler and the OnClosed method to notify that popup view are closed
    /// </summary>
    public interface IPopupViewModel
    {
        /// <summary>
        /// Eventhandler to be used for notification on closed
        /// </summary>
        event EventHandler Closed;

        /// <summary>
        /// Called when popup are closed
        /// Popup view model must then call the OnClosed method
        /// This is to ensure that popup view model are closing correctly
        /// </summary>
        void OnClosed();
    }

    /// <summary>
    /// This inferface extends the functionality of IPopupViewModel
    /// This is for supporting popup view models which returns values
    /// </summary>
    public interface IPopupViewModelWithReturn : IPopupViewModel
    {
        /// <summary>
        /// Read after Closed is raised; it is an object, so the caller casts it to the type it
        /// expects.
        /// </summary>
        object ReturnValue { get; }
    }
}
