/*
 * Implements ISettingsService through the command router, forcing the offline strategy for both
 * reading and saving settings. The recruiter proxy, by contrast, leaves most calls to the router's
 * choice. Each result is cast back to the interface's return type.
 */
using Eltetec.Common.Business;
using Eltetec.Common.DataAccess;
using Eltetec.Common.DataAccess.Commands;
using Eltetec.Recruiter.DataAccess.AbstractService;
using Eltetec.Recruiter.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Eltetec.Recruiter.Business.Service.Proxy
{
    public class SettingsProxyService : ProxyService, ISettingsService
    {
        public SettingsProxyService(DataAccessService commandRouter) : base(commandRouter)
        {
        }

        public async Task<SettingsEntity> GetSettings()
        {
            // The fetched result is cast to SettingsEntity, so the router has to return an
            // instance of it.
            return (SettingsEntity)await CommandRouter.ExecuteFetchCommand(new GenericCommand(typeof(ISettingsService), "GetSettings", typeof(Models.SettingsModel))
            {
                ForceExecutionStrategy = typeof(OfflineCommandStrategy)
            });
        }

        public async Task<bool> UpdateSettings(SettingsEntity settings)
        {
            // The settings object is passed under the "settings" key, and the router's reply is
            // cast to bool.
            return (bool)await CommandRouter.ExecuteUpdateCommand(new UpdateDataCommand(typeof(ISettingsService), "UpdateSettings", typeof(bool), true)
            {
                ForceExecutionStrategy = typeof(OfflineCommandStrategy),
                Params = new Dictionary<string, dynamic>
                {
                        {"settings", settings},
                }
            });
        }
    }
}
