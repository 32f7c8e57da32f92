using Xamarin.Forms;

using settings = Eltetec.Recruiter.Presentation.Settings;
using apiService = Eltetec.Common.Presentation.ServiceWrapper;
using appResources = Eltetec.Recruiter.Presentation.Resx.Resources;

namespace Eltetec.Recruiter.Presentation.Content
{
	public partial class TextAnswerView : AnswerContentView
	{
        public TextAnswerView()
		{
			// Loads the XAML; the label shows the Text property of BindingContext.
			InitializeComponent();
		}
    }
}
