using System.Globalization;
using System.Threading.Tasks;
using Eltetec.Common.DataAccess.Providers;
using Eltetec.Common.Entities;

namespace Eltetec.Common.DataAccess.Localization
{
    /// <summary>
    /// The remote ILocalizationService: the translation the server serves for the culture.
    /// </summary>
    [DataAccessService(typeof(ILocalizationService), typeof(LocalizationWebProvider))]
    public class LocalizationWebService : DataService<LocalizationWebProvider>, ILocalizationService
    {
        public LocalizationWebService(LocalizationWebProvider provider) : base(provider)
        {
        }

        /// <summary>
        /// Null when the server has no translation for the culture.
        /// </summary>
        public async Task<LocalizationEntity> FetchLocalization(CultureInfo cultureInfo, string arg = null)
        {
            string json = await Provider.FetchTranslation(cultureInfo, arg);
            return json == null ? null : LocalizationFileService.ToEntity(cultureInfo, json);
        }
    }
}
