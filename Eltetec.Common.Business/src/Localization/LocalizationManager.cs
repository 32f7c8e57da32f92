/*
 * Keeps the current translation model and formats localized texts from it. Local and remote loads
 * each run on a pool thread, store their task in a property so callers can await the latest load,
 * and replace Current when they finish. Texts fetched with an arg take precedence over general
 * remote texts, while a local load always replaces Current. Localize reads Current and fills
 * placeholders through Format, returning an empty string on any failure.
 */
using System;
using Eltetec.Common.DataAccess;
using Eltetec.Common.Entities;
using System.Threading.Tasks;
using System.Globalization;

// The app fetches its ILocalizationManager through DependencyService.
[assembly: Xamarin.Forms.Dependency(typeof(Eltetec.Common.Business.Localization.LocalizationManager))]

namespace Eltetec.Common.Business.Localization
{
    public class LocalizationManager : ILocalizationManager
    {
        /// <summary>
        /// Set by the constructor, so it points at the most recently created manager.
        /// </summary>
        public static LocalizationManager Instance { get; private set; } = null;

        /// <summary>
        /// Raised only after a local load, not after a remote one.
        /// </summary>
        public event LoadingFinished LoadingFinishHandler;
        public Task LoadingLocalTranslation { get; private set; } = null;

        public Task LoadingRemoteTranslation { get; private set; } = null;
        public bool IsLoaded => Current != null;

        public LocalizationModel Current { get; private set; } = null;

        public delegate void LoadingFinished();

        private readonly object _argLock = new object();
        private bool _argTextsLoaded;

        public LocalizationManager()
        {
            Instance = this;
        }

        public async Task FetchRemoteAsync(CultureInfo cultureInfo, bool cache = false)
        {
            await FetchRemoteFromArgAsync(cultureInfo, null, cache);
        }
        public async Task FetchRemoteFromArgAsync(CultureInfo cultureInfo, string arg, bool cache = false)
        {
            // Each call overwrites this property, so it holds only the most recent remote fetch.
            LoadingRemoteTranslation = Task.Run(async () =>
            {
                var localization = await BusinessServiceProvider.Instance.GetProxy<LocalizationProxyService>().FetchRemoteLocalization(cultureInfo, arg);
                // Nothing fetched (no translation for the culture) keeps the loaded one.
                if (localization == null)
                {
                    return;
                }
                // Texts fetched with an arg (a recruiter's own) stay in force over the general
                // ones, whichever of the two fetches answers last.
                lock (_argLock)
                {
                    if (arg != null || !_argTextsLoaded)
                    {
                        _argTextsLoaded = arg != null;
                        Current = new LocalizationModel(localization);
                    }
                }
                // Caching runs even when the lock above kept the arg texts, so the general texts
                // are still cached.
                if (cache) await DataAccessService.Instance.CacheManager.CacheData(localization);
            });
            await LoadingRemoteTranslation;
        }

        public async Task LoadLocal(CultureInfo cultureInfo, CultureInfo defaultCulture)
        {
            // Unlike the remote path, the assignment below ignores _argTextsLoaded, so a local
            // load finishing after a remote one replaces its texts.
            LoadingLocalTranslation = Task.Run(async () =>
            {
                LocalizationEntity localization;
                try
                {
                    localization = await BusinessServiceProvider.Instance.GetProxy<LocalizationProxyService>().FetchLocalLocalization(cultureInfo, null);
                }
                catch
                {
                    // A failure of the first fetch falls back to the default culture; a failure
                    // here propagates out of the awaited task.
                    localization = await BusinessServiceProvider.Instance.GetProxy<LocalizationProxyService>().FetchLocalLocalization(defaultCulture, null);
                }
                Current = new LocalizationModel(localization);
                LoadingFinishHandler?.Invoke();
            });
            await LoadingLocalTranslation;
        }

        /// <summary>
        /// Fills placeholders in order: %s and %d take the next argument, %N$s and %N$d take
        /// argument N counting from 1. Example: "%2$s has %1$d" with args [5, "items"] gives "items
        /// has 5".
        /// </summary>
        public static string Format(string originalString, object[] args)
        {
            string result = "";

            if (args != null)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    int argIndex = i;
                    int formatIndex = originalString.IndexOf('%');
                    char formatChar = originalString.Substring(formatIndex + 1, 1)[0];
                    if (formatChar >= '1' && formatChar <= '9')
                    {
                        formatIndex++;
                        if (originalString.Substring(formatIndex + 1, 1)[0] == '$')
                        {
                            formatIndex++;
                            // A digit not followed by '$' is skipped, and the argument is still
                            // taken in sequence.
                            argIndex = formatChar - '1';
                        }
                        formatChar = originalString.Substring(formatIndex + 1, 1)[0];

                    }

                    result += originalString.Substring(0, originalString.IndexOf('%'));

                    // %d requires an int argument; any other type, or any letter besides d and s,
                    // throws FormatException.
                    if (formatChar == 'd' && args[argIndex] is int)
                    {
                        result += $"{(int) args[argIndex]}";
                    } else if (formatChar == 's')
                    {
                        result += (args[argIndex] as string);
                    }
                    else
                    {
                        throw new FormatException($"{formatChar} is an invalid format.");
                    }
                    // Cuts the consumed placeholder so the next iteration finds the following '%'.
                    originalString = originalString.Substring(formatIndex + 2);
                }
            }
            // Text after the last placeholder, or the whole string when args is null, is appended
            // unchanged.
            result += originalString;
            return result;
        }

        public string Localize(string key, params object[] args)
        {
            try
            {
                // Throws NullReferenceException if nothing has been loaded yet; the catch-all
                // below turns that into "". The key is checked as the indexer reads it, '#' as '.'.
                if (!Current.ContainsKey(key.Replace("#", ".")))
                {
                    throw new ArgumentException($"key {key} is not a valid localized key");
                }
                // With no arguments, Format returns the stored text as it is.
                return Format(Current[key], args);
            }
            catch (ArgumentException)
            {
                return "";
            }
            catch (FormatException)
            {
                return "";
            }
            catch
            {
                return "";
            }
        }
    }
}
