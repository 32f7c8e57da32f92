using System.Net;
using Newtonsoft.Json;

namespace Eltetec.Common.DataAccess.Providers.WebService
{
    /// <summary>
    /// Base of the web service answers: subclasses map the JSON body, and WebServiceProvider sets
    /// how the request went.
    /// </summary>
    public class WebServiceResponse
    {
        /// <summary>
        /// The HTTP status; 0 when no answer came.
        /// </summary>
        [JsonIgnore]
        public HttpStatusCode Code { get; set; }

        /// <summary>
        /// False when the request never reached the server.
        /// </summary>
        [JsonIgnore]
        public bool NetworkIsAvailable { get; set; }
    }
}
