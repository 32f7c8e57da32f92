/*
 * Declares a single token-scoped operation that shares a candidate, identified here by a string
 * id.
 */
using System.Threading.Tasks;
using Eltetec.Common.DataAccess;
using Eltetec.Recruiter.Entities;

namespace Eltetec.Recruiter.DataAccess.AbstractService
{
    public interface ICandidateService : IBusinessService
    {
        Task<bool> ShareCandidate(string token, string candidateId);
    }
}
