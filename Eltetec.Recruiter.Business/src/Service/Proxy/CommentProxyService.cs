/*
 * Adds, deletes and edits comments by building one dedicated command object per operation and
 * running it through the router's update path, then unboxing the result.
 */
using Eltetec.Common.DataAccess;
using Eltetec.Recruiter.DataAccess.AbstractService;
using System.Threading.Tasks;
using Eltetec.Common.DataAccess.Commands;
using Eltetec.Recruiter.DataAccess.Commands;

namespace Eltetec.Recruiter.Business.Service.Proxy
{
    public class CommentProxyService : ProxyService, ICommentService
    {
        public CommentProxyService(DataAccessService commandRouter) : base(commandRouter)
        {
        }

        public async Task<int> AddComment(string token, int applicationId, string comment)
        {
            // The result is unboxed to int, so a null or non-int result from the router throws
            // instead of returning a value.
            return (int)await CommandRouter.ExecuteUpdateCommand(
                new AddCommentCommand(token, applicationId, comment));
        }

        public async Task<bool> DeleteComment(string token, int commentId)
        {
            return (bool)await CommandRouter.ExecuteUpdateCommand(
                new DeleteCommentCommand(token, commentId));
        }

        /// <summary>
        /// As with DeleteComment, a null result throws on unboxing rather than reading as false.
        /// </summary>
        public async Task<bool> UpdateComment(string token, int commentId, string newComment)
        {
            return (bool)await CommandRouter.ExecuteUpdateCommand(
                new UpdateCommentCommand(token, commentId, newComment));
        }
    }
}
