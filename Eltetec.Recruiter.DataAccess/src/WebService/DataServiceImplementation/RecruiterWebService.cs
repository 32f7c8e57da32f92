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
    /// Registered as the web service implementation of IRecruiterService. Login sends no apikey;
    /// every other call sends the token in the apikey header.
    /// </summary>
    [DataAccessService(typeof(IRecruiterService), typeof(WebServiceProvider))]
    public class RecruiterWebService : DataService<WebServiceProvider>, IRecruiterService, IBusinessService
    {
        public RecruiterWebService(WebServiceProvider provider) : base(provider)
        {
        }

        /// <summary>
        /// A refused login throws LoginErrorException: BLOCKED on 403 or 423, NETWORK_ERROR when
        /// the server cannot be reached, BAD_LOGIN otherwise. client_id is sent only when given.
        /// </summary>
        public async Task<RecruiterEntity> Login(string email, string password, int? clientId = null)
        {
            var map = new Dictionary<string, string>
            {
                { "email", email }, { "password", password }
            };
            if (clientId.HasValue)
            {
                map.Add("client_id", clientId.Value.ToString());
            }

            return ToRecruiter(await Provider.SendAsync<LoginResponse>("recruiter/login", HttpMethod.Post, map));
        }

        /// <summary>
        /// Signs in to the same user's account at another client. 401 becomes
        /// UnauthorizedAccessException and a lost network RemoteUnreachableException; other
        /// refusals are mapped as in Login.
        /// </summary>
        public async Task<RecruiterEntity> LoginWithToken(string token, int clientId)
        {
            var map = new Dictionary<string, string> { { "client_id", clientId.ToString() } };
            var response = await Provider.SendAsync<LoginResponse>("recruiter/login_with_token", HttpMethod.Post, map, new Dictionary<string, string> { { "apikey", token } });

            if (response.Code == HttpStatusCode.Unauthorized)
            {
                throw new UnauthorizedAccessException();
            }

            if (!response.NetworkIsAvailable)
            {
                throw new RemoteUnreachableException();
            }

            return ToRecruiter(response);
        }

        /// <summary>
        /// The server stops accepting the token.
        /// </summary>
        public async Task Logout(string token, int recruiterId)
        {
            var map = new Dictionary<string, string> { { "recruiter_id", recruiterId.ToString() } };
            WebServiceStatus.Check(await Provider.SendAsync<AddResponse>("recruiter/logout", HttpMethod.Post, map, new Dictionary<string, string> { { "apikey", token } }));
        }

        /// <summary>
        /// Every account of the user, the current one included; only the current one carries a
        /// token.
        /// </summary>
        public async Task<List<RecruiterEntity>> GetSiblings(string token)
        {
            var response = await Provider.SendAsync<RecruiterSiblingsResponse>("recruiter/siblings", HttpMethod.Get, null, new Dictionary<string, string> { { "apikey", token } });
            WebServiceStatus.Check(response);
            return response.Recruiters.Select(recruiter => recruiter.ToEntity()).ToList();
        }

        public async Task<bool> LogConnection(string token)
        {
            WebServiceStatus.Check(await Provider.SendAsync<AddResponse>("recruiter/log_connection", HttpMethod.Post, null, new Dictionary<string, string> { { "apikey", token } }));
            return true;
        }

        /// <summary>
        /// The token comes from the reply (or else from its recruiter) and expires at the reply's
        /// ttl, which RecruiterDescription does not carry.
        /// </summary>
        private static RecruiterEntity ToRecruiter(LoginResponse response)
        {
            if (response.Code == HttpStatusCode.OK)
            {
                RecruiterEntity recruiter = response.Recruiter.ToEntity();
                recruiter.Token = response.Token ?? recruiter.Token;
                recruiter.TokenExpirationDate = response.Ttl;
                return recruiter;
            }

            RecruiterEntity.LoginError.ErrorType type = RecruiterEntity.LoginError.ErrorType.BAD_LOGIN;
            if (response.Code == HttpStatusCode.Forbidden || (int)response.Code == 423)
            {
                type = RecruiterEntity.LoginError.ErrorType.BLOCKED;
            }
            else if (!response.NetworkIsAvailable)
            {
                type = RecruiterEntity.LoginError.ErrorType.NETWORK_ERROR;
            }

            throw new RecruiterEntity.LoginErrorException(new RecruiterEntity.LoginError(type));
        }
    }
}
