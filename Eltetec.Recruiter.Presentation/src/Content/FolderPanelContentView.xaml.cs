/*
 * Code-behind for a XAML-declared Xamarin.Forms content view.
 */
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.Content
{
    public partial class FolderPanelContentView : ContentView
    {
        public FolderPanelContentView()
        {
            // Builds the XAML layout; named children exist only afterwards.
            InitializeComponent();
        }
    }
}
