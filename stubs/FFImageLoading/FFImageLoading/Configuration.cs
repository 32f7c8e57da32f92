// Stand-in for FFImageLoading.Config.Configuration (Xamarin.FFImageLoading, not served here): the settings the app passes.
using System.Net.Http;

namespace FFImageLoading.Config
{
    public class Configuration
    {
        /// <summary>
        /// Client used to download remote images.
        /// </summary>
        public HttpClient HttpClient { get; set; }
    }
}
