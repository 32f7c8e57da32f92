/*
 * Declares adding, editing and deleting comments on an application; adding yields an int, while
 * editing and deleting report success as a bool.
 */
using System.Threading.Tasks;
using Eltetec.Common.DataAccess;
using Eltetec.Recruiter.Entities;

namespace Eltetec.Recruiter.DataAccess.AbstractService
{
    public interface ICommentService : IBusinessService
    {
        Task<int> AddComment(string token, int applicationId, string comment);

        Task<bool> UpdateComment(string token, int commentId, string newComment);

        Task<bool> DeleteComment(string token, int commentId);
    }
}
