/*
 * Forwards the request for the latest campaigns to the command router as a FetchLastCampaigns
 * command carrying the token and the requested quantity.
 */
using Eltetec.Common.DataAccess;
using Eltetec.Recruiter.DataAccess.AbstractService;
using Eltetec.Recruiter.Entities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Eltetec.Common.DataAccess.Commands;

namespace Eltetec.Recruiter.Business.Service.Proxy
{
    public class CampaignProxyService : ProxyService, ICampaignService
    {
        public CampaignProxyService(DataAccessService commandRouter) : base(commandRouter)
        {
        }

        public async Task<List<CampaignEntity>> FetchLastCampaigns(string token, int quantity)
        {
            // quantity is sent unchecked, so zero or negative values reach the router unchanged; a
            // null result passes the cast, while a different type throws.
            return (List<CampaignEntity>)await CommandRouter.ExecuteFetchCommand(new GenericCommand(typeof(ICampaignService), "FetchLastCampaigns", typeof(List<CampaignEntity>))
            {
                Params = new Dictionary<string, object>
                {
                    {"token", token},
                    {"quantity", quantity}
                }
            });
        }
    }
}
