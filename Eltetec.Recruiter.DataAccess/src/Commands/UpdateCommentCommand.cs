/*
 * Wraps a comment text update as a data command aimed at ICommentService.UpdateComment with a bool
 * result, remapping the comment id through the comment cache when the command runs from cache.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Eltetec.Common.DataAccess;
using Eltetec.Common.DataAccess.Commands;
using Eltetec.Recruiter.DataAccess.AbstractService;
using Eltetec.Recruiter.Entities;

namespace Eltetec.Recruiter.DataAccess.Commands
{
    public class UpdateCommentCommand : UpdateDataCommand
    {
        public UpdateCommentCommand()
        {
        }

        public UpdateCommentCommand(string token, int commentId, string newComment) : base(
            typeof(ICommentService), nameof(ICommentService.UpdateComment), typeof(bool), true)
        {
            // Keys match UpdateComment's parameter names; PreExecute later reads and may rewrite
            // the commentId entry.
            Params = new Dictionary<string, object>
            {{"token", token}, {"commentId", commentId}, {"newComment", newComment}};
        }

        public override async Task<bool> PreExecute()
        {
            if (FromCache)
            {
                var cacheService = Context.GetCacheService<CommentEntity>();

                // A stub entity carrying only the id is enough to ask the cache whether that
                // comment is held.
                var entityComment = new CommentEntity.Builder
                {
                    Id = (int) Params["commentId"]
                }.Build();

                if (await cacheService.IsCached(entityComment))
                {
                    var cachedComment = await cacheService.Get((int) Params["commentId"]);
                    // The cached entity's Id replaces the parameter; when nothing is cached, the
                    // original id stays.
                    Params["commentId"] = cachedComment.Id;
                }
            }

            return true;
        }
    }
}
