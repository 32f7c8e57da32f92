/*
 * Caches recruiters in SQLite through the DTO.Recruiter type and creates their table in the
 * background when the service is constructed.
 */
using Eltetec.Common.DataAccess.Cache;
using Eltetec.Common.DataAccess.Providers.SQLite;
using Eltetec.Common.DataAccess.Providers.SQLite.CacheService;
using Eltetec.Recruiter.DataAccess.SQLite.DTO;
using Eltetec.Recruiter.Entities;
using System.Threading.Tasks;

namespace Eltetec.Recruiter.DataAccess.SQLite.CacheService
{
    [CacheAccessServiceAttribute(typeof(RecruiterEntity))]
    public class RecruiterCacheService : SQLiteCacheService<RecruiterEntity, DTO.Recruiter>
    {
        public RecruiterCacheService(SQLiteDataProvider provider) : base(provider, typeof(DTO.Recruiter)) {
            // Started without being awaited, so the constructor returns before the table exists.
            // Any exception from creating or showing the table is swallowed.
            _ = Task.Run(async () => {
                try
                {
                    await Provider.CreateTableForType<DTO.Recruiter>();
                    await Provider.ShowContentForTable<DTO.Recruiter>();
                } catch { }
            });
        }
    }
}
