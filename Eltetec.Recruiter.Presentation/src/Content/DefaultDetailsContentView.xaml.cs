/*
 * Code-behind for a ContentView whose content is declared entirely in its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Eltetec.Recruiter.Helpers;

using FFImageLoading.Forms;

namespace Eltetec.Recruiter.Presentation.Content
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultDetailsContentView : ContentView
    {
		/// <summary>
		/// Builds the XAML-declared controls.
		/// </summary>
		public DefaultDetailsContentView () { InitializeComponent (); }
    }
}
