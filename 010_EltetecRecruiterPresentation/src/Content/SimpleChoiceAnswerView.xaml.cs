using Xamarin.Forms;

using settings = Eltetec.Recruiter.Presentation.Settings;
using apiService = Eltetec.Common.Presentation.ServiceWrapper;
using appResources = Eltetec.Recruiter.Presentation.Resx.Resources;

namespace Eltetec.Recruiter.Presentation.Content
{
	public partial class SimpleChoiceAnswerView : AnswerContentView
	{
        public SimpleChoiceAnswerView()
		{
			// Loads the XAML, including the ChoiceBoldConverter resource that the item template
			// looks up.
			InitializeComponent();
		}
    }
}
