/*
 * Code-behind for a list cell whose layout is declared in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Eltetec.Recruiter.Presentation.Content
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CandidateListItemContentView : ViewCell
	{
		public CandidateListItemContentView ()
		{
			// Builds the views declared in the XAML; without this call the cell stays empty.
			InitializeComponent ();
		}
    }
}
