/*
 * Picks an FAQ link by the two-letter language of the current culture and falls back to the
 * "others" entry; for example, culture fr-CA looks up "fr".
 */
using System.Collections.Generic;
using System.Globalization;
using Eltetec.Common.Helpers.Abstractions;

namespace Eltetec.Common.Helpers
{
    public class FaqService : IFaqService
    {
        public string GetLocalFaqUrl(Dictionary<string, string> faqUrls)
        {
            var isoCode = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;

            return faqUrls.ContainsKey(isoCode) ? faqUrls[isoCode] : faqUrls["others"];
        }
    }
}
