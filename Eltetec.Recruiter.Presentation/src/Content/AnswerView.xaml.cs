/*
 * A XAML-backed view that hands callers its inner content as an AnswerContentView.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Eltetec.Recruiter.Presentation.Content
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AnswerView : ContentView
    {
        public AnswerView()
        {
            InitializeComponent();
        }
        public AnswerContentView FindAnswerContent() {
            // Returns null when that content is absent or of another type, so callers must check.
            return AnswerContent.Content as AnswerContentView;
        }

    }
}
