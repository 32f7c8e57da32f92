// Stand-in for FFImageLoading.Transformations.TintTransformation (not served here): the tint as data; the pixel work is a renderer's.
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public class TintTransformation : ITransformation
    {
        public TintTransformation()
        {
        }

        public TintTransformation(string hexColor)
        {
            HexColor = hexColor;
        }

        /// <summary>
        /// Tint colour as "#AARRGGBB" or "#RRGGBB".
        /// </summary>
        public string HexColor { get; set; }

        /// <summary>
        /// When true every visible pixel takes the tint colour instead of being blended with it.
        /// </summary>
        public bool EnableSolidColor { get; set; }

        /// <summary>
        /// Alpha of the tint, 0 to 255.
        /// </summary>
        public int A { get; set; }
    }
}
