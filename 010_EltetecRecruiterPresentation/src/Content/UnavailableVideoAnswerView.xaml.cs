using Xamarin.Forms;

using settings = Eltetec.Recruiter.Presentation.Settings;
using apiService = Eltetec.Common.Presentation.ServiceWrapper;
using appResources = Eltetec.Recruiter.Presentation.Resx.Resources;

namespace Eltetec.Recruiter.Presentation.Content
{
	public partial class UnavailableVideoAnswerView : AnswerContentView
	{
        public UnavailableVideoAnswerView()
		{
			// Loads the XAML; this view has no bindings, so BindingContext is ignored.
			InitializeComponent();
		}
    }
}
