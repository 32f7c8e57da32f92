/*
 * Matches WebException and HttpRequestException, including subclasses, and two Java network
 * exceptions by exact full type name, so subclasses of those are not matched.
 */
using System;
using System.Net;

namespace Eltetec.Common.Helpers
{
    public static class WebExceptionExtension
    {
        public static bool IsWebException(this Exception e)
        {
            return e is WebException || e is System.Net.Http.HttpRequestException || e.GetType().FullName == "Java.Net.UnknownHostException" || e.GetType().FullName == "Java.Net.SocketException";
        }
    }
}
