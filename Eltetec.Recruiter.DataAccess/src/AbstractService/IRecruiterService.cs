/*
 * Declares the recruiter session calls: login by email and password or by an existing token,
 * logout, listing sibling recruiters and logging a connection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Eltetec.Common.DataAccess;
using Eltetec.Recruiter.Entities;

namespace Eltetec.Recruiter.DataAccess.AbstractService
{
    public interface IRecruiterService : IBusinessService
    {
        /// <summary>
        /// clientId is optional here, but logging in with a token requires it.
        /// </summary>
        Task<RecruiterEntity> Login(string email, string password, int? clientId = null);

        Task<RecruiterEntity> LoginWithToken(string token, int clientId);

        Task Logout(string token, int recruiterId);

        Task<List<RecruiterEntity>> GetSiblings(string token);
        
        Task<bool> LogConnection(string token);
    }
}
