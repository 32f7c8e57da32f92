using Eltetec.Common.Presentation.Components;
using System.Threading.Tasks;

namespace Eltetec.Common.Presentation.ViewManager
{
    /// <summary>
    /// Handles all popups and modals.
    /// Responsible on which popup will be displayed on top of each other
    /// </summary>
    public interface IPopupManager
    {
        /// <summary>
        /// Flag to descibe if any popup are displayed
        /// </summary>
        bool IsPopupDisplayed { get; }

        /// <summary>
        /// Register an available popup in the project
        /// Popups should be register before app initialization
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="name"></param>
        /// <param name="context"></param>
        void Register<T>(string name, object context) where T : PopupPage, new();

        /// <summary>
        /// Initialize subscription of messages for Opening, closure and return values of popups used
        /// Popups responsefunctionality will not work in without initializaion
        /// </summary>
        void Init();

        /// <summary>
        /// Obtain the PopupPage type registered with the popup manager.
        /// </summary>
        PopupPage Create(string name);

        /// <summary>
        /// Call to display popup
        /// </summary>
        /// <param name="popupName"></param>
        Task PushPopup(string popupName);

        /// <summary>
        /// Call to diplay popup witch returns value
        /// </summary>
        /// <param name="popupName"></param>
        /// <returns></returns>
        Task<TResultType> PushPopup<TResultType>(string popupName);
    }
}
