/*
 * Code-behind for an AnswerContentView subclass; its constructor loads the XAML-declared layout
 * through InitializeComponent.
 */
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.Content
{
	public partial class SimpleChoiceAnswerView : AnswerContentView
	{
        public SimpleChoiceAnswerView()
		{
			InitializeComponent();
		}
    }
}
