/*
 * Keeps the signed-in recruiter for the app in one lazily created shared instance. Login has the
 * recruiter proxy check the credentials and rejects accounts without mobile access. AutoLogin
 * rebuilds the user from values passed in, without a proxy call. ForceLogout clears the user.
 */
using System;
using System.Threading.Tasks;
using Eltetec.Common.Business;
using Eltetec.Recruiter.Business.Service.Proxy;
using Eltetec.Recruiter.Entities;
using Eltetec.Recruiter.Business.Models;

namespace Eltetec.Recruiter.Business.Service
{
    public class CurrentUserService : IUserService
    {
        private static IUserService _instance;
        public static IUserService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CurrentUserService();
                }

                return _instance;
            }
        }
        
        public UserModel CurrentUser { get; set; }

        public async Task<RecruiterModel> Login(string email, string password)
        {
            // CurrentUser is replaced before the proxy call, so a thrown login or failed mobile
            // check leaves an empty UserModel, not the previous user.
            CurrentUser = new UserModel();
            RecruiterEntity recruiterLoggedIn = await  BusinessServiceProvider.Instance.GetProxy<RecruiterProxyService>().Login(email, password, null);
            // Accounts without mobile access end in a security error instead of a recruiter.
            if (!recruiterLoggedIn.CanUseMobile)
            {
                throw new RecruiterEntity.LoginErrorException(new RecruiterEntity.LoginError(RecruiterEntity.LoginError.ErrorType.SECURITY_ERROR));
            }
            CurrentUser.CurrentRecruiter = CurrentUser.CreateRecruiter(recruiterLoggedIn);

            return CurrentUser.CurrentRecruiter;
            
        }

        public RecruiterModel AutoLogin(string token, int id, string name, int clientId, string clientName, bool canUseOffline, string clientGroup, string clientCsm, string acl, string email, string local)
        {
            CurrentUser = new UserModel();
            CurrentUser.CurrentRecruiter =  CurrentUser.CreateRecruiter(token, id, name, clientId, clientName, canUseOffline, clientGroup, clientCsm, acl, email, local);

            return CurrentUser.CurrentRecruiter;
        }

        public void ForceLogout()
        {
            // CurrentUser stays null until the next Login or AutoLogin.
            CurrentUser  = null;
        }
    }
}
