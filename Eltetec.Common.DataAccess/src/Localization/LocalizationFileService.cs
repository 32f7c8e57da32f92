using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Eltetec.Common.DataAccess.Providers;
using Eltetec.Common.Entities;
using Eltetec.Common.Helpers;
using Eltetec.Common.Helpers.File;
using Newtonsoft.Json;

namespace Eltetec.Common.DataAccess.Localization
{
    /// <summary>
    /// The local ILocalizationService: the cached translation of the culture if there is one,
    /// else the one the app ships as the embedded resource Localization/{culture}.json.
    /// </summary>
    [DataAccessService(typeof(ILocalizationService), typeof(XMLFileProvider))]
    public class LocalizationFileService : LocalService<XMLFileProvider>, ILocalizationService
    {
        public LocalizationFileService(XMLFileProvider provider) : base(provider)
        {
        }

        /// <summary>
        /// Throws FileNotFoundException when neither exists, so the caller can fall back to another
        /// culture.
        /// </summary>
        public async Task<LocalizationEntity> FetchLocalization(CultureInfo cultureInfo, string arg = null)
        {
            string path = LocalizationCacheService.GetPath(cultureInfo.Name);
            string json = FileManagement.Exists(path)
                ? await Provider.ReadFile(path)
                : ResourceHandler.GetResourceStringContent("Localization/" + cultureInfo.Name + ".json");
            return ToEntity(cultureInfo, json);
        }

        /// <summary>
        /// Reads a flat JSON object, key → text.
        /// </summary>
        internal static LocalizationEntity ToEntity(CultureInfo cultureInfo, string json)
        {
            var localization = new LocalizationEntity(cultureInfo.Name);
            foreach (var pair in JsonConvert.DeserializeObject<Dictionary<string, string>>(json))
            {
                localization.Keys[pair.Key] = pair.Value;
            }
            return localization;
        }
    }
}
