/*
 * Declares one call reporting that a candidate's question was opened; questionId defaults to -1
 * when omitted.
 */
using System.Threading.Tasks;
using Eltetec.Common.DataAccess;

namespace Eltetec.Recruiter.DataAccess.AbstractService
{
    public interface IQuestionService : IBusinessService
    {
        Task<bool> NotifyOpened(string token, int candidateId, int questionId = -1);
    }
}
