using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Eltetec.Recruiter.Presentation.Content
{
    /// <summary>
    /// Vue d'une réponse vide
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmptyTextAnswerView : AnswerContentView
    {
        /// <summary>
        /// ctor
        /// </summary>
        public EmptyTextAnswerView()
        {
            // Builds the icon and notice from the XAML; without it the view shows nothing.
            this.InitializeComponent();
        }
    }
}
