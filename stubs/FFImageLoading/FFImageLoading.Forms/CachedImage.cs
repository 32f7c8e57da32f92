// Stand-in for FFImageLoading.Forms.CachedImage (Xamarin.FFImageLoading.Forms, not served here): an Image carrying its transformations for the renderer.
using System.Collections.Generic;
using FFImageLoading.Work;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        /// <summary>
        /// Applied by the renderer in order; changes take effect at the next load or ReloadImage.
        /// </summary>
        public List<ITransformation> Transformations { get; set; } = new List<ITransformation>();

        /// <summary>
        /// Asks the renderer to decode the image at the view's size rather than its own.
        /// </summary>
        public bool DownsampleToViewSize { get; set; }

        /// <summary>
        /// Announces Source again, so the renderer loads it anew with the current transformations.
        /// </summary>
        public void ReloadImage()
        {
            OnPropertyChanged(SourceProperty.PropertyName);
        }
    }
}
