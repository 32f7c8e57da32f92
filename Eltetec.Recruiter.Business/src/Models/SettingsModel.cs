/*
 * Keeps the app settings as one shared SettingsModel in Current, created once by Init from the
 * settings proxy. The three properties read and write the SettingsEntity in memory only. Nothing
 * reaches the server until Save sends the whole entity through the settings service.
 */
using Eltetec.Recruiter.Entities;
using System.Threading.Tasks;
using Eltetec.Common.Business;
using Eltetec.Recruiter.Business.Service.Proxy;
using Eltetec.Recruiter.DataAccess.AbstractService;
using System;

namespace Eltetec.Recruiter.Business.Models
{
    public class SettingsModel : Model
    {
        /// <summary>
        /// Null until Init has completed.
        /// </summary>
        public static SettingsModel Current { get; private set; }

        protected ISettingsService _settingsService;

        public SettingsEntity Entity { get; private set; }

        public int ApplicationsDisplayedNumber
        {
            get
            {
                return Entity.ApplicationsDisplayedNumber;
            }

            set
            {
                Entity.ApplicationsDisplayedNumber = value;
            }
        }

        public TimeSpan ApplicationCacheDuration
        {
            get
            {
                return Entity.ApplicationCacheDuration;
            }

            set
            {
                Entity.ApplicationCacheDuration = value;
            }
        }

        public bool AuthorizeCacheWithMobileData
        {
            get
            {
                return Entity.AuthorizeCacheWithMobileData;
            }

            set
            {
                Entity.AuthorizeCacheWithMobileData = value;
            }
        }

        public SettingsModel(SettingsEntity entity, ISettingsService settingsService)
        {
            Entity = entity;
            _settingsService = settingsService;
        }

        /// <summary>
        /// Once Current is set, later calls do nothing, so settings are only loaded from the server
        /// on the first call.
        /// </summary>
        static public async Task Init()
        {
            if (SettingsModel.Current == null)
            {
                SettingsModel.Current = new SettingsModel(await BusinessServiceProvider.Instance.GetProxy<SettingsProxyService>().GetSettings(), BusinessServiceProvider.Instance.GetProxy<SettingsProxyService>());
            }
        }

        /// <summary>
        /// Sends the whole entity, including every property changed since the last save.
        /// </summary>
        public async Task Save()
        {
            await _settingsService.UpdateSettings(Entity);
        }
    }
}
