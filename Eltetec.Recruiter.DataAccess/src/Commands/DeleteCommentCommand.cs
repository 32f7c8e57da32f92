/*
 * Builds a call to DeleteComment with a token and a comment id. Before a cached run, it swaps the
 * given id for the Id of the matching entry in the local comment cache.
 */
using Eltetec.Common.DataAccess.Cache;
using Eltetec.Common.DataAccess.Commands;
using Eltetec.Recruiter.DataAccess.AbstractService;
using Eltetec.Recruiter.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Eltetec.Recruiter.DataAccess.Commands
{
    public class DeleteCommentCommand : UpdateDataCommand
    {
        public DeleteCommentCommand()
        {
        }

        public DeleteCommentCommand(string token, int commentId)
            : base(typeof(ICommentService), "DeleteComment", typeof(bool), true)
        {
            Params = new Dictionary<string, object>
            {
                { "token", token },
                { "commentId", commentId }
            };
        }

        public override async Task<bool> PreExecute()
        {
            if (FromCache)
            {
                var cacheService = Context.GetCacheService<CommentEntity>();

                // A throwaway entity that carries only the id, because IsCached takes an entity.
                // The cache service tries this id as a local key and then as a DistantId.
                var testEntity = new CommentEntity.Builder()
                {
                    Id = (int)Params["commentId"]
                }.Build();

                if (await cacheService.IsCached(testEntity))
                {
                    var entity = await cacheService.Get((int)Params["commentId"]);

                    Params["commentId"] = entity.Id;
                }
            }

            // Always true, so the delete goes ahead even when the comment is not cached and the id
            // is left unchanged.
            return true;
        }
    }
}
