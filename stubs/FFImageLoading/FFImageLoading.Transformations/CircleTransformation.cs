// Stand-in for FFImageLoading.Transformations.CircleTransformation (not served here): the circular crop as data; the pixel work is a renderer's.
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : ITransformation
    {
        /// <summary>
        /// Colour of the ring drawn around the crop, as "#RRGGBB".
        /// </summary>
        public string BorderHexColor { get; set; }

        /// <summary>
        /// Width of the ring; 0 draws none.
        /// </summary>
        public double BorderSize { get; set; }
    }
}
