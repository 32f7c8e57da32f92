/*
 * Subclass of Button that adds no behavior.
 */
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Components
{
    public class EnhancedButton : Button
    {
        public EnhancedButton()
        {
        }
    }
}
