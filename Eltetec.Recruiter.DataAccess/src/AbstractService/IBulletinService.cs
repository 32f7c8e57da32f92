/*
 * Declares a business service whose single call fetches the last bulletin for a session token.
 */
using System.Threading.Tasks;
using Eltetec.Common.DataAccess;
using Eltetec.Recruiter.Entities;

namespace Eltetec.Recruiter.DataAccess.AbstractService
{
    public interface IBulletinService : IBusinessService
    {
        Task<BulletinEntity> FetchLast(string token);
    }
}
