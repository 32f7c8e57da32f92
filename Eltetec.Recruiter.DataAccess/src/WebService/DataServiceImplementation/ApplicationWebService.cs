/*
 * Implements the application service over the remote web API. Each method builds a relative URL,
 * sends it through the shared provider with the token under "apikey", and turns the typed reply
 * into entities or exceptions inside a continuation. Most methods check a reply in a fixed order:
 * a faulted request rethrows, status 200 yields the result, 401 raises
 * UnauthorizedAccessException, a reply flagged as network-unavailable raises
 * RemoteUnreachableException, and anything else raises an Exception. CanEvaluate and
 * FetchApplication also map 403 before the network check, and FetchNewApplications returns an
 * empty result instead of the final exception. No state is kept between calls apart from the
 * provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Eltetec.Common.DataAccess;
using Eltetec.Common.DataAccess.Providers.WebService;
using Eltetec.Common.Entities.Exceptions;
using Eltetec.Recruiter.DataAccess.AbstractService;
using Eltetec.Recruiter.DataAccess.WebService.Response;
using Eltetec.Recruiter.Entities;

namespace Eltetec.Recruiter.DataAccess.WebService.DataServiceImplementation
{
    /// <summary>
    /// The attribute ties this class to IApplicationService for the web service provider; the
    /// constructor only hands the provider to the base class, whose Provider property every method
    /// uses.
    /// </summary>
    [DataAccessService(typeof(IApplicationService), typeof(WebServiceProvider))]
    public class ApplicationWebService : DataService<WebServiceProvider>, IApplicationService, IBusinessService
    {
        public ApplicationWebService(WebServiceProvider provider) : base(provider)
        {
        }

        public async Task<bool> CanEvaluate(string token, int candidateId)
        {
            // The candidate id goes in the query string, so candidateId 42 gives
            // candidate/can_evaluate?id=42.
            string url = $"candidate/can_evaluate?id={candidateId}";
            var request = Provider.SendAsync<CanEvaluateResponse>(url, HttpMethod.Get, null, new Dictionary<string, string> { { "apikey", token } });

            return await request.ContinueWith(arg =>
            {
                if (arg.IsFaulted)
                {
                    // Rethrowing arg.Exception means an awaiting caller receives that
                    // AggregateException, not the transport error wrapped inside it.
                    throw arg.Exception;
                }

                if (arg.Result != null && arg.Result.Code == HttpStatusCode.OK)
                {
                    return arg.Result.CanEvaluate;
                }

                // Status codes are checked before NetworkIsAvailable, so a 401 reply is reported
                // as unauthorized even when the network flag is false.
                if (arg.Result.Code == HttpStatusCode.Unauthorized)
                {
                    throw new UnauthorizedAccessException();
                }

                if (arg.Result.Code == HttpStatusCode.Forbidden)
                {
                    // Here a 403 surfaces as an Exception with no message, while FetchApplication
                    // raises SecurityException for the same status.
                    throw new Exception();
                }

                if (!arg.Result.NetworkIsAvailable)
                {
                    throw new RemoteUnreachableException();
                }

                throw new Exception();
            });
        }

        /// <summary>
        /// Same status handling as CanEvaluate, except that 403 (another client's application)
        /// becomes SecurityException; maps the application details on a 200 reply.
        /// </summary>
        public async Task<ApplicationEntity> FetchApplication(string token, int applicationId)
        {
            // The id is a path segment, so applicationId 7 gives application/7.
            string url = $"application/{applicationId}";
            var request = Provider.SendAsync<ApplicationDetailsResponse>(url, HttpMethod.Get, null, new Dictionary<string, string> { { "apikey", token } });

            return await request.ContinueWith(arg =>
            {
                if (arg.IsFaulted)
                {
                    throw arg.Exception;
                }

                if (arg.Result != null && arg.Result.Code == HttpStatusCode.OK)
                {
                    return arg.Result.Application.ToEntity();
                }

                if (arg.Result.Code == HttpStatusCode.Unauthorized)
                {
                    throw new UnauthorizedAccessException();
                }

                if (arg.Result.Code == HttpStatusCode.Forbidden)
                {
                    throw new System.Security.SecurityException();
                }

                if (!arg.Result.NetworkIsAvailable)
                {
                    throw new RemoteUnreachableException();
                }

                throw new Exception();
            });
        }
        
        /// <summary>
        /// Item1 of the result is the Total reported by the server and Item2 is the page of
        /// applications mapped from the reply, in reply order.
        /// </summary>
        public async Task<Tuple<int, List<ApplicationEntity>>> FetchApplications(string token, int recruiterId, int quantity, int offset, ApplicationEntity.Filter filter, string search = null)
        {
            // Any filter value other than All is sent as "new".
            string filterString = filter == ApplicationEntity.Filter.All ? "all" : "new";
            // For example, quantity 20, offset 40 and filter All give
            // application/list.json?limit=20&offset=40&filter=all.
            string url = $"application/list.json?limit={quantity}&offset={offset}&filter={filterString}";

            // Only a null search leaves the parameter out; an empty string still appends
            // "&search=". WebUtility.UrlEncode turns "sales lead" into "sales+lead".
            if (search != null)
            {
                string encodedSearch = WebUtility.UrlEncode(search);
                url += $"&search={encodedSearch}";
            }

            Task<ApplicationListResponse> request = Provider.SendAsync<ApplicationListResponse>(url, HttpMethod.Get, null, new Dictionary<string, string> { { "apikey", token } });

            return await request.ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    throw task.Exception;
                }

                if (task.Result != null && task.Result.Code == HttpStatusCode.OK)
                {
                    return new Tuple<int, List<ApplicationEntity>>(task.Result.Total, task.Result.Applications.Select(applicationDefinition => applicationDefinition.ToEntity()).ToList());
                }

                if (task.Result.Code == HttpStatusCode.Unauthorized)
                {
                    throw new UnauthorizedAccessException();
                }

                if (!task.Result.NetworkIsAvailable)
                {
                    throw new RemoteUnreachableException();
                }

                throw new Exception();
            });
        }

        public async Task<List<ApplicationUpdateAtEntity>> FetchLastUpdate(string token, List<int> applicationIds)
        {
            // Aggregate prepends each id, so ids [1, 2, 3] become id[]=3&id[]=2&id[]=1& (reversed,
            // with a trailing ampersand); an empty list leaves nothing after the "?".
            string url = applicationIds.Aggregate("", (begin, id) => $"id[]={id}&{begin}");

            Task<ApplicationUpdateAtListResponse> request = Provider.SendAsync<ApplicationUpdateAtListResponse>($"application/last_update?{url}", HttpMethod.Get, null, new Dictionary<string, string> { { "apikey", token } });
            return await request.ContinueWith(arg =>
            {
                if (arg.IsFaulted)
                {
                    throw arg.Exception;
                }

                if (arg.Result.Code == HttpStatusCode.OK)
                {
                    // Each DTO in Applications maps to one ApplicationUpdateAtEntity, keeping the
                    // reply's order.
                    return arg.Result.Applications.Select(dto => dto.ToEntity()).ToList();
                }

                if (arg.Result.Code == HttpStatusCode.Unauthorized)
                {
                    throw new UnauthorizedAccessException();
                }

                if (!arg.Result.NetworkIsAvailable)
                {
                    throw new RemoteUnreachableException();
                }

                throw new Exception("Invalid request");
            });
        }

        public async Task<Tuple<int, List<ApplicationEntity>>> FetchNewApplications(string token, DateTime date)
        {
            // The "zzz" format gives an offset such as "+02:00"; removing the colon turns it into
            // "+0200".
            string exactLocalTimeZoneOffset = date.ToString("zzz");
            exactLocalTimeZoneOffset = exactLocalTimeZoneOffset.Contains(":") ? exactLocalTimeZoneOffset.Replace(":", string.Empty) : exactLocalTimeZoneOffset;
            // The escaped colons keep ':' as the time separator whatever separator the current
            // culture uses. A local time of 09:30:00 at +02:00 yields ...T09:30:00+0200, and
            // UrlEncode turns that into ...T09%3A30%3A00%2B0200, so the plus sign is not read as a
            // space.
            string dateTimeString = WebUtility.UrlEncode(date.ToString(@"yyyy-MM-ddTHH\:mm\:ss") + exactLocalTimeZoneOffset);
            string url = $"application/list.json?offset_date={dateTimeString}";

            Task<ApplicationListResponse> request = Provider.SendAsync<ApplicationListResponse>(url, HttpMethod.Get, null, new Dictionary<string, string> { { "apikey", token } });

            return await request.ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    throw task.Exception;
                }

                if (task.Result != null && task.Result.Code == HttpStatusCode.OK)
                {
                    return new Tuple<int, List<ApplicationEntity>>(task.Result.Total, task.Result.Applications.Select(applicationDefinition => applicationDefinition.ToEntity()).ToList());
                }

                if (task.Result.Code == HttpStatusCode.Unauthorized)
                {
                    throw new UnauthorizedAccessException();
                }

                if (!task.Result.NetworkIsAvailable)
                {
                    throw new RemoteUnreachableException();
                }

                // Any other status yields a zero total and an empty list rather than an exception,
                // which looks the same to a caller as having no new applications.
                return new Tuple<int, List<ApplicationEntity>>(0, new List<ApplicationEntity>());
            });
        }

        /// <summary>
        /// Any folder other than Archive or Shortlist is sent as "ongoing". The form body holds
        /// application_id and folder.
        /// </summary>
        public async Task<bool> UpdateFolder(string token, int applicationId, ApplicationEntity.ApplicationFolder folder)
        {
            string folderString = folder == ApplicationEntity.ApplicationFolder.Archive ? "archived" : (folder == ApplicationEntity.ApplicationFolder.Shortlist ? "shortlisted" : "ongoing");

            var map = new Dictionary<string, string>
            {
                { "application_id", applicationId.ToString() }, { "folder", folderString }
            };

            // The reply is parsed as ApplicationListResponse, but only its Code and
            // NetworkIsAvailable are read.
            Task<ApplicationListResponse> request = Provider.SendAsync<ApplicationListResponse>("application/change_folder", HttpMethod.Post, map, new Dictionary<string, string> { { "apikey", token } });

            return await request.ContinueWith(arg =>
            {
                // With no IsFaulted check, reading Result on a failed request throws an
                // AggregateException that wraps the failure, and the await passes it to the
                // caller.
                if (arg.Result.Code == HttpStatusCode.OK)
                {
                    return true;
                }

                if (arg.Result.Code == HttpStatusCode.Unauthorized)
                {
                    throw new UnauthorizedAccessException();
                }

                if (!arg.Result.NetworkIsAvailable)
                {
                    throw new RemoteUnreachableException();
                }

                throw new Exception("Invalid request");
            });
        }
    }
}
