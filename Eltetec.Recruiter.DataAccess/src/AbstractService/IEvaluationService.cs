/*
 * Declares adding and deleting a candidate's evaluation on one criterion; deletion is keyed by the
 * candidate and criterion pair, not by the int that adding returns.
 */
using System.Threading.Tasks;
using Eltetec.Common.DataAccess;
using Eltetec.Recruiter.Entities;

namespace Eltetec.Recruiter.DataAccess.AbstractService
{
    public interface IEvaluationService : IBusinessService
    {
        Task<int> AddEvaluation(string token, int candidateId, int idCriterion, int evaluation);
        Task<bool> DeleteEvaluation(string token, int candidateId, int idCriterion);
    }
}
