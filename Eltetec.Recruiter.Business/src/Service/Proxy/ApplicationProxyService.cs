/*
 * Forwards each IApplicationService operation to the shared command router rather than doing the
 * work here. Every method packs its arguments into a command named after the interface method,
 * awaits the router, and casts the returned object back to the declared result type. Reads go
 * through ExecuteFetchCommand and the folder change goes through ExecuteUpdateCommand. No state is
 * kept here beyond the router handed to the base ProxyService.
 */
using Eltetec.Common.DataAccess;
using Eltetec.Recruiter.DataAccess.AbstractService;
using Eltetec.Recruiter.Entities;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Threading.Tasks;
using Eltetec.Common.DataAccess.Commands;

namespace Eltetec.Recruiter.Business.Service.Proxy
{
    public class ApplicationProxyService : ProxyService, IApplicationService
    {
        public ApplicationProxyService(DataAccessService commandRouter) : base(commandRouter)
        {
        }

        public async Task<Tuple<int, List<ApplicationEntity>>> FetchApplications(string token, int recruiterId, int quantity, int offset, ApplicationEntity.Filter filter, string search = null)
        {
            // Casting the method group to a Func with the exact parameter list selects this
            // method, and GetMethodInfo().Name yields its name, so the command name tracks a
            // rename. The `as` cast gives null instead of throwing when the router returns another
            // type.
            return await CommandRouter.ExecuteFetchCommand(new GenericCommand(typeof(IApplicationService), ((Func<string, int, int, int, ApplicationEntity.Filter, string, Task<Tuple<int, List<ApplicationEntity>>>>)FetchApplications).GetMethodInfo().Name, typeof(Tuple<int, List<ApplicationEntity>>))
            {
                // Keys repeat the parameter names; search is added even when it is null.
                Params = new Dictionary<string, object>
                {
                    {"token", token},
                    {"recruiterId", recruiterId},
                    {"quantity", quantity},
                    {"offset", offset},
                    {"filter", filter},
                    {"search", search}
                }
            }) as Tuple<int, List<ApplicationEntity>>;
        }

        /// <summary>
        /// A forbidden application (another client's) throws ApplicationModel.ForbiddenException.
        /// </summary>
        public async Task<ApplicationEntity> FetchApplication(string token, int applicationId)
        {
            // Only SecurityException from the router is translated here; any other exception
            // propagates unchanged.
            try
            {
                // The command name here is a string literal, unlike FetchApplications, so it must
                // be kept in step with the interface method by hand.
                return await CommandRouter.ExecuteFetchCommand(new GenericCommand(typeof(IApplicationService), "FetchApplication", typeof(ApplicationEntity))
                {
                    Params = new Dictionary<string, object>
                    {
                        {"token", token},
                        {"applicationId", applicationId}
                    }
                }) as ApplicationEntity;
            }
            catch (System.Security.SecurityException)
            {
                throw new Models.ApplicationModel.ForbiddenException();
            }
        }

        public async Task<Tuple<int, List<ApplicationEntity>>> FetchNewApplications(string token, DateTime date)
        {
            return await CommandRouter.ExecuteFetchCommand(new GenericCommand(typeof(IApplicationService), ((Func<string, DateTime, Task<Tuple<int, List<ApplicationEntity>>>>)FetchNewApplications).GetMethodInfo().Name, typeof(Tuple<int, List<ApplicationEntity>>))
            {
                Params = new Dictionary<string, object>
                {
                    {"token", token},
                    {"date", date}
                }
            }) as Tuple<int, List<ApplicationEntity>>;
        }
        
        public async Task<bool> UpdateFolder(string token, int applicationId, ApplicationEntity.ApplicationFolder folder)
        {
            // The (bool) cast unboxes the router's result, so a null or non-bool result throws
            // rather than reading as false.
            return (bool) await CommandRouter.ExecuteUpdateCommand(new UpdateDataCommand(typeof(IApplicationService), "UpdateFolder", typeof(bool),true)
            {
                Params = new Dictionary<string, object>
                {
                    {"token", token},
                    {"applicationId", applicationId},
                    {"folder", folder},
                }
            });
        }

        public async Task<bool> CanEvaluate(string token, int candidateId)
        {
            // CanEvaluate is a read, so unlike UpdateFolder it goes through ExecuteFetchCommand,
            // yet its result is still unboxed and throws on null.
            return (bool) await CommandRouter.ExecuteFetchCommand(new GenericCommand(typeof(IApplicationService), ((Func<string, int, Task<bool>>)CanEvaluate).GetMethodInfo().Name, typeof(bool))
            {
                Params = new Dictionary<string, object>
                {
                    {"token", token},
                    {"candidateId", candidateId}
                }
            });
        }

        public async Task<List<ApplicationUpdateAtEntity>> FetchLastUpdate(string token, List<int> applicationIds)
        {
            // An empty applicationIds list is forwarded as is; the result is null if the router
            // returns anything but List<ApplicationUpdateAtEntity>.
            return await CommandRouter.ExecuteFetchCommand(new GenericCommand(typeof(IApplicationService), ((Func<string, List<int>, Task<List<ApplicationUpdateAtEntity>>>)FetchLastUpdate).GetMethodInfo().Name, typeof(List<ApplicationUpdateAtEntity>))
            {
                Params = new Dictionary<string, object>
                {
                    {"token", token},
                    {"applicationIds", applicationIds}
                }
            }) as List<ApplicationUpdateAtEntity>;
        }
        
    }
}
