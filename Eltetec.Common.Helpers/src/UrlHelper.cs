/*
 * Parses the query with HttpUtility, sets the parameter so that it replaces any existing value,
 * and rebuilds the URL through UriBuilder, which URL-encodes the values.
 */
using System;
using System.Web;

namespace Eltetec.Common.Helpers
{
    public static class UrlHelper
    {
        /// <summary>
        /// Add or replace an url parameter
        /// </summary>
        public static string AddParameterToUrl(string url, string parameter, string value)
        {
            var uri = new UriBuilder(url);
            var queryParams = HttpUtility.ParseQueryString(uri.Query);
            queryParams[parameter] = value;

            uri.Query = queryParams.ToString();

            return uri.ToString();
        }
    }
}
