/*
 * Walks up the Parent chain starting from the element's parent, skipping the element itself, and
 * returns the first ancestor of type T, or null at the root.
 */
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Components
{
    public static class GetParentElementExtension
    {
        public static T GetParent<T>(this Element el) where T : Element {
            var current = el.Parent;

            while (current != null && !(current is T))
            {
                current = current.Parent;
            }
            return current as T;
        }
    }
}
