/*
 * Implements IRecruiterService by turning each call into a command for the DataAccessService
 * router. Reads use fetch commands and actions use update commands; each command names the
 * interface, the method, the result type and a parameter dictionary keyed by argument name. The
 * router's untyped result is cast back to the interface's return type. Only Login forces a
 * strategy; the other calls leave the choice to the router.
 */
using Eltetec.Common.Business;
using Eltetec.Common.DataAccess;
using Eltetec.Common.DataAccess.Commands;
using Eltetec.Common.Helpers;
using Eltetec.Recruiter.DataAccess.AbstractService;
using Eltetec.Recruiter.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Eltetec.Recruiter.Business.Service.Proxy
{
    public class RecruiterProxyService : ProxyService, IRecruiterService
    {
        public RecruiterProxyService(DataAccessService commandRouter) : base(commandRouter)
        {
        }

        public async Task<RecruiterEntity> Login(string email, string password, int? clientId = null)
        {
            // The router result is cast to RecruiterEntity, so the fetch command must be declared
            // with that same result type. Only the server checks a password: with the server down
            // the login fails (NETWORK_ERROR) instead of running on the local store.
            return (RecruiterEntity)await CommandRouter.ExecuteFetchCommand(new GenericCommand(typeof(IRecruiterService), "Login", typeof(RecruiterEntity))
                {
                    ForceExecutionStrategy = typeof(OnlineCommandStrategy),
                    Params = new Dictionary<string, dynamic>
                    {
                        {"email", email},
                        {"password", password},
                        {"clientId", clientId}
                    }
                });
        }

        public async Task Logout(string token, int recruiterId)
        {
            var task = CommandRouter.ExecuteUpdateCommand(new UpdateDataCommand(typeof(IRecruiterService), "Logout", typeof(bool), false)
            {
                Params = new Dictionary<string, dynamic>
                {
                        {"token", token},
                        {"recruiterId", recruiterId}
                }
            });

            // The current user is cleared whether or not the logout succeeded. A failure is only
            // logged, so the caller never sees it.
            await task.ContinueWith((arg) =>
            {
                if (arg.IsFaulted)
                {
                    Logger.Debug(arg.Exception.ToString());
                }
                CurrentUserService.Instance.CurrentUser = null;
            });
        }

        public async Task<bool> SendEmailForgot(string email)
        {
            // The router's reply is cast to bool, so it must come back as a boolean.
            return (bool)await CommandRouter.ExecuteUpdateCommand(new UpdateDataCommand(typeof(IRecruiterService), "SendEmailForgot", typeof(bool), false)
            {
                Params = new Dictionary<string, dynamic>
                {
                        {"email", email},
                }
            });
        }

        public async Task<List<RecruiterEntity>> GetSiblings(string token)
        {
            // The cast requires the router to return a list of that exact type.
            return (List<RecruiterEntity>)await CommandRouter.ExecuteFetchCommand(new GenericCommand(typeof(IRecruiterService), "GetSiblings", typeof(List<RecruiterEntity>))
            {
                Params = new Dictionary<string, dynamic>
                {
                        {"token", token}
                }
            });
        }

        public async Task<RecruiterEntity> LoginWithToken(string token, int clientId)
        {
            // Unlike Login, no execution strategy is forced here.
            return (RecruiterEntity)await CommandRouter.ExecuteFetchCommand(new GenericCommand(typeof(IRecruiterService), "LoginWithToken", typeof(RecruiterEntity))
            {
                Params = new Dictionary<string, dynamic>
                {
                    {"token", token },
                    {"clientId", clientId }
                }
            });
        }

        public async Task<bool> LogConnection(string token)
        {
            // The router's reply is ignored. True is returned once the command completes, and a
            // failure surfaces as an exception rather than as false.
            await CommandRouter.ExecuteUpdateCommand(new UpdateDataCommand(typeof(IRecruiterService), "LogConnection", typeof(bool), false)
            {
                Params = new Dictionary<string, dynamic>
                {
                        {"token", token},
                }
            });
            return true;
        }
    }
}
