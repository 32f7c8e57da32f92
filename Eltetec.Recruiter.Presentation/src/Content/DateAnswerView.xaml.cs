/*
 * Code-behind for an AnswerContentView subclass whose whole layout comes from its compiled XAML
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Eltetec.Recruiter.Helpers;

namespace Eltetec.Recruiter.Presentation.Content
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DateAnswerView : AnswerContentView 
    {
        public DateAnswerView () 
		{
			// Builds the controls declared in XAML.
			InitializeComponent ();
        }

	}
}
