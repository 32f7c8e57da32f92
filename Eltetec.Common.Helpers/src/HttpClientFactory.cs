/*
 * Returns a new HttpClient on each call, and the caller owns it.
 */
using System.Net.Http;

namespace Eltetec.Common.Helpers
{
    public static class HttpClientFactory
    {
        public static HttpClient Create()
        {
            return new HttpClient();
        }
    }
}
