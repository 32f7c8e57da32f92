/*
 * An Editor subclass that adds no members or behaviour of its own.
 */
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Components
{
    public class NoUnderlineEditor : Editor
    {
        public NoUnderlineEditor() : base()
        {
        }
    }
    
}
