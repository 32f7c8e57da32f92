/*
 * Turns a web service reply's status into either a normal return or an exception, for the data
 * services to call right after each request.
 */
using System;
using System.Net;
using Eltetec.Common.DataAccess.Providers.WebService;
using Eltetec.Common.Entities.Exceptions;

namespace Eltetec.Recruiter.DataAccess.WebService.DataServiceImplementation
{
    internal static class WebServiceStatus
    {
        /// <summary>
        /// Status handling as in ApplicationWebService: 401 becomes UnauthorizedAccessException, a
        /// lost network RemoteUnreachableException, any other failure an Exception.
        /// </summary>
        public static void Check(WebServiceResponse response)
        {
            if (response.Code == HttpStatusCode.OK)
            {
                return;
            }

            // 401 is tested before network availability, so it always maps to
            // UnauthorizedAccessException.
            if (response.Code == HttpStatusCode.Unauthorized)
            {
                throw new UnauthorizedAccessException();
            }

            if (!response.NetworkIsAvailable)
            {
                throw new RemoteUnreachableException();
            }

            // The message carries the status code's name, e.g. "Invalid request: NotFound" for a
            // 404.
            throw new Exception("Invalid request: " + response.Code);
        }
    }
}
