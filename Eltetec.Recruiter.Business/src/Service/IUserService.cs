/*
 * Contract for the user session: password login and token-based auto-login each return a
 * RecruiterModel, CurrentUser exposes the session's UserModel, plus ForceLogout.
 */
using Eltetec.Recruiter.Business.Models;
using System.Threading.Tasks;

namespace Eltetec.Recruiter.Business.Service {
    public interface IUserService
    {
        UserModel CurrentUser { get; set; }
        Task<RecruiterModel> Login(string email, string password);
        RecruiterModel AutoLogin(string token, int id, string name, int clientId, string clientName, bool canUseOffline, string clientGroup, string clientCsm, string acl, string email, string local);
        void ForceLogout();
    }
}
