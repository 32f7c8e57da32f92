/*
 * Sets and clears the opinion on an application through update commands sent to the shared router,
 * each named by the IOpinionService method and keyed by applicationId.
 */
using Eltetec.Common.DataAccess;
using Eltetec.Recruiter.DataAccess.AbstractService;
using Eltetec.Recruiter.Entities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Eltetec.Common.DataAccess.Commands;

namespace Eltetec.Recruiter.Business.Service.Proxy
{
    public class OpinionProxyService : ProxyService, IOpinionService
    {
        public OpinionProxyService(DataAccessService commandRouter) : base(commandRouter)
        {
        }

        public async Task<bool> DeleteOpinion(string token, int applicationId)
        {
            // Only the token and applicationId are sent, so the delete is addressed by application
            // rather than by an opinion id; a null result throws on unboxing.
            return (bool)await CommandRouter.ExecuteUpdateCommand(new UpdateDataCommand(typeof(IOpinionService), "DeleteOpinion", typeof(bool),true)
            {
                Params = new Dictionary<string, object>
                {
                    {"token", token},
                    {"applicationId", applicationId}
                }
            });
        }

        public async Task<int> AddOpinion(string token, int applicationId, int opinion)
        {
            // opinion is passed through without validation, and the int result is unboxed from the
            // router's object.
            return (int)await CommandRouter.ExecuteUpdateCommand(new UpdateDataCommand(typeof(IOpinionService), "AddOpinion", typeof(int),true)
            {
                Params = new Dictionary<string, object>
                {
                    {"token", token},
                    {"applicationId", applicationId},
                    {"opinion", opinion}
                }
            });
        }
    }
}
