/*
 * Sends a NotifyOpened update command for IQuestionService, carrying the token, candidate id and
 * question id, to the shared router.
 */
using Eltetec.Common.DataAccess;
using Eltetec.Recruiter.DataAccess.AbstractService;
using Eltetec.Recruiter.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;
using Eltetec.Common.DataAccess.Commands;

namespace Eltetec.Recruiter.Business.Service.Proxy
{
    public class QuestionProxyService : ProxyService, IQuestionService
    {
        public QuestionProxyService(DataAccessService commandRouter) : base(commandRouter)
        {
        }

        /// <summary>
        /// When the caller omits questionId, -1 is placed in the parameters; the key is always
        /// present, never left out of the dictionary.
        /// </summary>
        public async Task<bool> NotifyOpened(string token, int candidateId, int questionId = -1)
        {
            return (bool) await CommandRouter.ExecuteUpdateCommand(new UpdateDataCommand(typeof(IQuestionService), "NotifyOpened", typeof(bool),true)
            {
                Params = new Dictionary<string, object>
                {
                    {"token", token},
                    {"candidateId", candidateId},
                    {"questionId", questionId}
                }
            });
        }
    }
}
