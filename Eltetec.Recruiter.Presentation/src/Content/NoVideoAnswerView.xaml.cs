/*
 * Code-behind for an AnswerContentView; its constructor only builds the XAML-declared layout.
 */
using Eltetec.Common.Presentation.XamlExtension;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Eltetec.Recruiter.Presentation.Content
{
    public partial class NoVideoAnswerView : AnswerContentView
    {
        public NoVideoAnswerView()
        {
            // Creates the elements declared in XAML.
            InitializeComponent();
        }
    }
}
