/*
 * Fetches the latest bulletin from the web API with the caller's token and maps the reply straight
 * to a BulletinEntity, without checking its status code. If the reply carries no bulletin content,
 * the result is null.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Eltetec.Common.DataAccess;
using Eltetec.Common.DataAccess.Providers.WebService;
using Eltetec.Recruiter.DataAccess.AbstractService;
using Eltetec.Recruiter.DataAccess.WebService.Response;
using Eltetec.Recruiter.Entities;

namespace Eltetec.Recruiter.DataAccess.WebService.DataServiceImplementation
{
    [DataAccessService(typeof(IBulletinService), typeof(WebServiceProvider))]
    public class BulletinWebService : DataService<WebServiceProvider>, IBulletinService, IBusinessService
    {
        /// <summary>
        /// The attribute registers the class for IBulletinService with the web service provider;
        /// the constructor only passes the provider to the base class.
        /// </summary>
        public BulletinWebService(WebServiceProvider provider) : base(provider)
        {
        }

        public async Task<BulletinEntity> FetchLast(string token)
        {
            // The response is awaited directly, so a failed request throws its original exception
            // here rather than an AggregateException.
            var response = await Provider.SendAsync<LastBulletinResponse>("bulletin/last", HttpMethod.Get, null, new Dictionary<string, string> { { "apikey", token } });
            return response.ToEntity();
        }
    }
}
