/*
 * Says whether evaluating is allowed, read from the can_evaluate JSON key.
 */
using Eltetec.Common.DataAccess.Providers.WebService;
using Newtonsoft.Json;

namespace Eltetec.Recruiter.DataAccess.WebService.Response
{
    public class CanEvaluateResponse : WebServiceResponse
    {
        [JsonProperty("can_evaluate")]
        public bool CanEvaluate { get; set; }
    }
}
