/*
 * Fetches the most recent campaigns from the web API with the caller's token and maps the reply to
 * a list of CampaignEntity. There are no status checks, so a reply without a campaign list yields
 * null rather than an empty list or an exception.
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
    [DataAccessService(typeof(ICampaignService), typeof(WebServiceProvider))]
    public class CampaignWebService : DataService<WebServiceProvider>, ICampaignService, IBusinessService
    {
        public CampaignWebService(WebServiceProvider provider) : base(provider)
        {
        }

        /// <summary>
        /// The request always asks for active campaigns, at most quantity of them.
        /// </summary>
        public async Task<List<CampaignEntity>> FetchLastCampaigns(string token, int quantity)
        {
            // For example, quantity 5 gives campaign/last?status=active&limit=5.
            string url = $"campaign/last?status=active&limit={quantity}";
            var response = await Provider.SendAsync<LastCampaignsResponse>(url, HttpMethod.Get, null, new Dictionary<string, string> { { "apikey", token } });
            // ToEntity returns null when the reply has no Campaigns list.
            return response.ToEntity();
        }
    }
}
