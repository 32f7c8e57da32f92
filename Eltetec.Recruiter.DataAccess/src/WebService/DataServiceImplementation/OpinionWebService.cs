using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Eltetec.Common.DataAccess;
using Eltetec.Common.DataAccess.Providers.WebService;
using Eltetec.Recruiter.DataAccess.AbstractService;
using Eltetec.Recruiter.DataAccess.WebService.Response;

namespace Eltetec.Recruiter.DataAccess.WebService.DataServiceImplementation
{
    /// <summary>
    /// Registered as the web service implementation of IOpinionService. The server keeps one
    /// opinion per application and recruiter: the caller's own.
    /// </summary>
    [DataAccessService(typeof(IOpinionService), typeof(WebServiceProvider))]
    public class OpinionWebService : DataService<WebServiceProvider>, IOpinionService, IBusinessService
    {
        public OpinionWebService(WebServiceProvider provider) : base(provider)
        {
        }

        /// <summary>
        /// A positive opinion is sent as "up", any other as "down". Returns the opinion given.
        /// </summary>
        public async Task<int> AddOpinion(string token, int applicationId, int opinion)
        {
            var map = new Dictionary<string, string>
            {
                { "application_id", applicationId.ToString() }, { "value", opinion > 0 ? "up" : "down" }
            };
            WebServiceStatus.Check(await Provider.SendAsync<AddResponse>("opinion/add", HttpMethod.Post, map, new Dictionary<string, string> { { "apikey", token } }));
            return opinion;
        }

        public async Task<bool> DeleteOpinion(string token, int applicationId)
        {
            var map = new Dictionary<string, string> { { "application_id", applicationId.ToString() } };
            WebServiceStatus.Check(await Provider.SendAsync<AddResponse>("opinion/delete", HttpMethod.Post, map, new Dictionary<string, string> { { "apikey", token } }));
            return true;
        }
    }
}
