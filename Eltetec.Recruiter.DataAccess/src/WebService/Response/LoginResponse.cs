/*
 * Holds the login reply: the session token, its expiry time, and the recruiter described by the
 * server.
 */
using System;
using Eltetec.Common.DataAccess.Providers.WebService;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Eltetec.Recruiter.DataAccess.WebService.Response
{
    public class LoginResponse : WebServiceResponse
    {
        /// <summary>
        /// Ttl is read as an ISO 8601 date-time instead of a number of seconds.
        /// </summary>
        [JsonConverter(typeof(IsoDateTimeConverter))]
        public DateTime Ttl { get; set; }

        public string Token { get; set; }

        public RecruiterDescription Recruiter { get; set; }
    }
}
