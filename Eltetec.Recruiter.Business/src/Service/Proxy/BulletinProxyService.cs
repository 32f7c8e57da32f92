/*
 * Fetches the latest bulletin by sending a FetchLast command for IBulletinService, carrying only
 * the token, to the shared command router.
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
    public class BulletinProxyService : ProxyService, IBulletinService
    {
        public BulletinProxyService(DataAccessService commandRouter) : base(commandRouter)
        {
        }

        public async Task<BulletinEntity> FetchLast(string token)
        {
            // The direct cast lets a null result through but throws InvalidCastException if the
            // router returns another type.
            return (BulletinEntity)await CommandRouter.ExecuteFetchCommand(new GenericCommand(typeof(IBulletinService), "FetchLast", typeof(BulletinEntity))
            {
                Params = new Dictionary<string, object>
                {
                    {"token", token}
                }
            });
        }
    }
}
