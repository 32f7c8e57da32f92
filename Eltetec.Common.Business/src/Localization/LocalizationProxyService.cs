/*
 * Fetches the localization entity for a culture and an optional arg through generic commands on
 * the command router. Both methods build the same FetchLocalization command, except that the local
 * fetch forces the offline execution strategy; each casts the result with as, giving null for any
 * other type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Eltetec.Common.DataAccess;
using Eltetec.Common.DataAccess.Commands;
using Eltetec.Common.DataAccess.Localization;
using Eltetec.Common.Entities;

namespace Eltetec.Common.Business.Localization
{
    public class LocalizationProxyService : ProxyService
    {
        public LocalizationProxyService(DataAccessService commandRouter) : base(commandRouter)
        {

        }

        public async Task<LocalizationEntity> FetchLocalLocalization(CultureInfo cultureInfo, string arg)
        {
            var command = new GenericCommand(typeof(ILocalizationService), "FetchLocalization",typeof(LocalizationEntity))
            {
                Params = new Dictionary<string, object>() { { "cultureInfo", cultureInfo }, { "arg",arg} }
            };
            // Forces the offline strategy in place of the router's default choice.
            command.ForceExecutionStrategy = typeof(OfflineCommandStrategy);
            return await CommandRouter.ExecuteFetchCommand(command) as  LocalizationEntity;
        }

        public async Task<LocalizationEntity> FetchRemoteLocalization(CultureInfo cultureInfo,string arg)
        {
            // With no forced strategy, the dispatcher chooses how this command runs.
            return await CommandRouter.ExecuteFetchCommand(new GenericCommand(typeof(ILocalizationService), "FetchLocalization", typeof(LocalizationEntity))
            {
                Params = new Dictionary<string, object>() { { "cultureInfo", cultureInfo }, { "arg",arg } }

            }) as LocalizationEntity;
        }


    }
}
