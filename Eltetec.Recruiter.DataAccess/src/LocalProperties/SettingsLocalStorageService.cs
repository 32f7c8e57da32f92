/*
 * Keeps the app settings in local properties under three keys and reads them back as a
 * SettingsEntity. The first time they are read, the defaults of a new SettingsEntity are written
 * and saved.
 */
using Eltetec.Common.DataAccess;
using Eltetec.Common.DataAccess.Providers.LocalProperties;
using Eltetec.Recruiter.DataAccess.AbstractService;
using Eltetec.Recruiter.Entities;
using System;
using System.Threading.Tasks;

namespace Eltetec.Recruiter.DataAccess.LocalProperties
{
    [DataAccessServiceAttribute(typeof(ISettingsService), typeof(LocalPropertiesProvider))]
    public class SettingsLocalStorageService : DataService<LocalPropertiesProvider>, ISettingsService
    {
        public SettingsLocalStorageService(LocalPropertiesProvider provider) : base(provider)
        {
        }

        public async Task<SettingsEntity> GetSettings()
        {
            // Only this key is checked. If it is present, the other two keys are read as they are
            // stored.
            if (!Provider.KeyExists("ApplicationCacheDuration"))
            {
                _ = await UpdateSettings(new SettingsEntity());
            }

            return new SettingsEntity
            {
                ApplicationCacheDuration = TimeSpan.FromDays(Provider.GetInt("ApplicationCacheDuration")),
                ApplicationsDisplayedNumber = Provider.GetInt("ApplicationsDisplayedNumber"),
                AuthorizeCacheWithMobileData = Provider.GetBool("AuthorizeCacheWithMobileData")
            };
        }

        public async Task<bool> UpdateSettings(SettingsEntity settings)
        {
            // Stored as whole days, because .Days drops the rest: 36 hours is saved as 1 and read
            // back as one day.
            Provider.Set("ApplicationCacheDuration", settings.ApplicationCacheDuration.Days);
            Provider.Set("ApplicationsDisplayedNumber", settings.ApplicationsDisplayedNumber);
            Provider.Set("AuthorizeCacheWithMobileData", settings.AuthorizeCacheWithMobileData);
            await Provider.Save();

            // Always true once Save has completed. A failing Save throws instead.
            return true;
        }
    }
}
