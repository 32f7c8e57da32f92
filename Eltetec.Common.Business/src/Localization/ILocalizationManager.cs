/*
 * Defines a localization source that looks up and formats texts by key from the current model and
 * loads translations locally or remotely, exposing the tasks of the loads in progress.
 */
using System.Globalization;
using System.Threading.Tasks;

namespace Eltetec.Common.Business.Localization
{
    public interface ILocalizationManager
    {

        string Localize(string key, params object[] args);

        LocalizationModel Current { get; }

        Task LoadingLocalTranslation { get; }
        Task LoadingRemoteTranslation { get; }
        Task FetchRemoteAsync(CultureInfo culture, bool cache = false);
        Task FetchRemoteFromArgAsync(CultureInfo culture, string arg, bool cache = false);
        Task LoadLocal(CultureInfo culture, CultureInfo defaultCulture);
    }
}
