using System;
using System.Net.Http;
using System.Threading.Tasks;
using Eltetec.Common.Helpers;
using Eltetec.Common.Helpers.Abstractions;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Helpers.Config
{
    /// <summary>
    /// Fetches the remote configuration and keeps the last one read.
    /// </summary>
    public class ConfigManager
    {
        private static readonly HttpClient _httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };

        /// <summary>
        /// Never null: an empty configuration until a fetch succeeds.
        /// </summary>
        public RemoteConfig RemoteConfig { get; private set; } = new RemoteConfig();

        /// <summary>
        /// Reads {"maintenance", "min_version", "store_url", "password_recovery_url"} from url. A
        /// network error, an error status or a malformed reply throws and keeps the previous
        /// configuration.
        /// </summary>
        public async Task<RemoteConfig> FetchRemoteConfigAsync(string url)
        {
            HttpResponseMessage response = await _httpClient.GetAsync(url);
            response.EnsureSuccessStatusCode();
            JObject json = JObject.Parse(await response.Content.ReadAsStringAsync());

            // A missing min_version never asks for an update.
            string minVersion = (string)json["min_version"];
            bool needUpdate = !string.IsNullOrEmpty(minVersion)
                && DependencyService.Get<IVersionService>().GetCurrent() < VersionNumber.Parse(minVersion);

            RemoteConfig = new RemoteConfig
            {
                IsUnderMaintenance = (bool?)json["maintenance"] ?? false,
                NeedUpdate = needUpdate,
                StoreUrl = (string)json["store_url"],
                PasswordRecoveryUrl = (string)json["password_recovery_url"]
            };

            return RemoteConfig;
        }
    }
}
