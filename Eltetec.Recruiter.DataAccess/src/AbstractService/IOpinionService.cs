/*
 * Declares setting and removing an opinion on an application; removal needs only the application
 * id, not the int returned by adding.
 */
using System.Threading.Tasks;
using Eltetec.Common.DataAccess;
using Eltetec.Recruiter.Entities;

namespace Eltetec.Recruiter.DataAccess.AbstractService
{
    public interface IOpinionService : IBusinessService
    {
        Task<int> AddOpinion(string token, int applicationId, int opinion);

        Task<bool> DeleteOpinion(string token, int applicationId);
    }
}
