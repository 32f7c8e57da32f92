/*
 * Registers an SQLite-backed implementation of the campaign service for the SQLite provider; its
 * one query ignores the database and returns an empty list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Eltetec.Common.DataAccess;
using Eltetec.Common.DataAccess.Providers.SQLite;
using Eltetec.Recruiter.DataAccess.AbstractService;
using Eltetec.Recruiter.Entities;

namespace Eltetec.Recruiter.DataAccess.SQLite.DataServiceImplementation
{
    [DataAccessService(typeof(ICampaignService), typeof(SQLiteDataProvider))]
    public class CampaignSQLiteService : SQLiteService, ICampaignService
    {
        public CampaignSQLiteService(SQLiteDataProvider provider) : base(provider)
        {
        }

        public async Task<List<CampaignEntity>> FetchLastCampaigns(string token, int quantity)
        {
            // Neither token nor quantity is read, so each call yields a new empty list.
            return new List<CampaignEntity>();
        }
    }
}
