/*
 * Declares a method that picks one FAQ URL string from a string-keyed dictionary of them.
 */
using System.Collections.Generic;

namespace Eltetec.Common.Helpers.Abstractions
{
    public interface IFaqService
    {
        string GetLocalFaqUrl(Dictionary<string, string> faqUrls);
    }
}
