using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.Components
{
    /// <summary>
    /// A menu row: a flat button with its icon on the left of the text.
    /// </summary>
    public class ListButton : Button
    {
        public ListButton()
        {
            BackgroundColor = Color.Transparent;
            BorderWidth = 0;
            CornerRadius = 0;
            Padding = new Thickness(15, 0);
            ContentLayout = new ButtonContentLayout(ButtonContentLayout.ImagePosition.Left, 15);
            SetDynamicResource(TextColorProperty, "NeutralDarkColor");
        }
    }
}
