/*
 * A business service that asynchronously fetches a localization entity for a culture; the extra
 * string argument is optional and defaults to null.
 */
using System.Threading.Tasks;
using System.Globalization;

using Eltetec.Common.Entities;

namespace Eltetec.Common.DataAccess.Localization
{
    public interface ILocalizationService : IBusinessService
    {
        Task<LocalizationEntity> FetchLocalization(CultureInfo cultureInfo, string arg = null);
    }
}
