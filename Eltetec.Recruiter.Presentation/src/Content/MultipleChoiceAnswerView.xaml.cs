/*
 * Code-behind for an AnswerContentView whose only logic is building its XAML-declared layout.
 */
using Xamarin.Forms;
using Eltetec.Common.Presentation.Components;
using Eltetec.Recruiter.Presentation.Converters;

namespace Eltetec.Recruiter.Presentation.Content
{
    public partial class MultipleChoiceAnswerView : AnswerContentView
    {
        public MultipleChoiceAnswerView()
        {
            // Loads the XAML-declared elements; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
