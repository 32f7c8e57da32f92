/*
 * Creates an AnswerContentView subclass whose only setup is loading its XAML-declared controls.
 */
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.Content
{
	public partial class TextAnswerView : AnswerContentView
	{
        public TextAnswerView()
		{
			InitializeComponent();
		}
    }
}
