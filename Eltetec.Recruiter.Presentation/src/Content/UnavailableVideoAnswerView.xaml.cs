/*
 * Another AnswerContentView subclass; constructing it calls InitializeComponent to build its
 * XAML-declared layout.
 */
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.Content
{
	public partial class UnavailableVideoAnswerView : AnswerContentView
	{
        public UnavailableVideoAnswerView()
		{
			InitializeComponent();
		}
    }
}
