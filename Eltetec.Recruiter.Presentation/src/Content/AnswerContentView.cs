using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.Content
{
    /// <summary>
    /// Base of the views that show one kind of answer inside an AnswerView.
    /// </summary>
    public class AnswerContentView : ContentView
    {
        /// <summary>
        /// Whether the answer lies in the visible band of the details scroll view; the details view
        /// keeps it up to date as the answers scroll.
        /// </summary>
        public bool IsVisibleOnScreen { get; set; }
    }
}
