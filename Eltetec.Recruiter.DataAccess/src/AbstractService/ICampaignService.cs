/*
 * Declares a business service whose single call fetches the most recent campaigns, capped by
 * quantity, for a session token.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Eltetec.Common.DataAccess;
using Eltetec.Recruiter.Entities;

namespace Eltetec.Recruiter.DataAccess.AbstractService
{
    public interface ICampaignService : IBusinessService
    {
        Task<List<CampaignEntity>> FetchLastCampaigns(string token, int quantity);
    }
}
