using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Components
{
    public static class GetRelativeBoundsExtension
    {
        /// <summary>
        /// Position of el within relativeTo, adding up X and Y along the parents; translations are
        /// ignored. Inside a ScrollView this is in content coordinates, comparable with ScrollY.
        /// If relativeTo is not an ancestor, the position is summed up to the root.
        /// </summary>
        public static Rectangle GetRelativeBounds(this VisualElement el, VisualElement relativeTo)
        {
            double x = 0, y = 0;
            Element current = el;
            while (current != null && current != relativeTo)
            {
                if (current is VisualElement visual)
                {
                    x += visual.X;
                    y += visual.Y;
                }
                current = current.Parent;
            }
            return new Rectangle(x, y, el.Width, el.Height);
        }
    }
}
