namespace Eltetec.Common.DataAccess.Providers
{
    using System;
    using System.Globalization;
    using System.Net.Http;
    using System.Threading.Tasks;
    using Eltetec.Common.Helpers;

    /// <summary>
    /// Fetches the translations of a culture from the translation URL
    /// (GET translationUrl?locale=en-GB, answered with a flat JSON object key → text).
    /// </summary>
    public class LocalizationWebProvider : WebContentProvider
    {
        public string TranslationUrl { get; private set; }

        public LocalizationWebProvider(string translationUrl)
        {
            TranslationUrl = translationUrl;
        }

        /// <summary>
        /// Gives null when the host answers with an error status (no translation for the culture)
        /// or can't be reached: the loaded translation stays, and a login made while the server
        /// is down goes on with it.
        /// </summary>
        /// <param name="arg">A raw query fragment appended as is, such as "recruiter_id=12".</param>
        public async Task<string> FetchTranslation(CultureInfo culture, string arg = null)
        {
            string url = UrlHelper.AddParameterToUrl(TranslationUrl, "locale", culture.Name);
            if (!string.IsNullOrEmpty(arg))
            {
                url += "&" + arg;
            }

            try
            {
                using (HttpResponseMessage response = await client.GetAsync(url))
                {
                    return response.IsSuccessStatusCode ? await response.Content.ReadAsStringAsync() : null;
                }
            }
            catch (HttpRequestException)
            {
                return null;
            }
        }

        /// <summary>
        /// Any HTTP answer from the translation URL means reachable. Never throws. The app's online
        /// state follows the API provider given to RemoteReachabilityService, not this one.
        /// </summary>
        public override async Task<bool> CheckReachability()
        {
            bool reachable;
            try
            {
                using (await client.GetAsync(TranslationUrl, HttpCompletionOption.ResponseHeadersRead))
                {
                    reachable = true;
                }
            }
            catch (Exception)
            {
                reachable = false;
            }

            if (IsConnected != reachable)
            {
                IsConnected = reachable;
                OnConnectionChanged();
            }
            return reachable;
        }
    }
}
