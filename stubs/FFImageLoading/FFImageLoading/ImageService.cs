// Stand-in for FFImageLoading.ImageService (Xamarin.FFImageLoading, not served here): keeps the configuration it is given.
using FFImageLoading.Config;

namespace FFImageLoading
{
    public class ImageService
    {
        public static ImageService Instance { get; } = new ImageService();

        /// <summary>
        /// The configuration given to the last Initialize call; null before the first one.
        /// </summary>
        public Configuration Config { get; private set; }

        public void Initialize(Configuration configuration)
        {
            Config = configuration;
        }
    }
}
