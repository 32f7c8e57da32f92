/*
 * Holds the texts of an alert dialog: its title, message and button labels. They are set once
 * through the constructor or left null by the parameterless one, and only subclasses can change
 * them.
 */
namespace Eltetec.Recruiter.Presentation.ViewModels
{
    public class AlertViewModel
    {
        public string Title { get; protected set; }
        public string Message { get; protected set; }
        public string CancelLabel { get; protected set; }
        public string OkLabel { get; protected set; }

        /// <summary>
        /// okButton defaults to null, so an alert built with a cancel label alone has a null
        /// OkLabel.
        /// </summary>
        public AlertViewModel(string title, string message, string cancelButton, string okButton = null)
        {
            Title = title;
            Message = message;
            CancelLabel = cancelButton;
            OkLabel = okButton;
        }

        public AlertViewModel() { }

    }
}
