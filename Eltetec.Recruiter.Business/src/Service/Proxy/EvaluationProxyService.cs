/*
 * Deletes and records candidate evaluations against a criterion by sending one update command per
 * call to the shared router, named by the IEvaluationService method.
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
    public class EvaluationProxyService : ProxyService, IEvaluationService
    {
        public EvaluationProxyService(DataAccessService commandRouter) : base(commandRouter)
        {
        }

        public async Task<bool> DeleteEvaluation(string token, int candidateId, int idCriterion)
        {
            // Command and parameter names are string literals, so they must stay in step with
            // IEvaluationService by hand; the bool result is unboxed and throws if the router
            // returns null.
            return (bool)await CommandRouter.ExecuteUpdateCommand(new UpdateDataCommand(typeof(IEvaluationService), "DeleteEvaluation", typeof(bool),true)
            {
                Params = new Dictionary<string, object>
                {
                    {"token", token},
                    {"candidateId", candidateId},
                    {"idCriterion", idCriterion}
                }
            });
        }

        public async Task<int> AddEvaluation(string token, int candidateId, int idCriterion, int evaluation)
        {
            // evaluation is forwarded without any range check, and the router's result is unboxed
            // to int.
            return (int)await CommandRouter.ExecuteUpdateCommand(new UpdateDataCommand(typeof(IEvaluationService), "AddEvaluation", typeof(int),true)
            {
                Params = new Dictionary<string, object>
                {
                    {"token", token},
                    {"candidateId", candidateId},
                    {"idCriterion", idCriterion},
                    {"evaluation", evaluation}
                }
            });
        }
    }
}
