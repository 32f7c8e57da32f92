/*
 * Stores comments in SQLite through the Comment DTO, converting with FromEntity and ToEntity. Rows
 * have a LocalId and a DistantId. Lookups try an id as a LocalId first and as a DistantId second,
 * so callers can use the same number before and after the server assigns one. Updates keep the
 * ApplicationId of the row that is already stored.
 */
using Eltetec.Common.DataAccess.Cache;
using Eltetec.Common.DataAccess.Providers.SQLite;
using Eltetec.Common.DataAccess.Providers.SQLite.CacheService;
using Eltetec.Recruiter.DataAccess.SQLite.DTO;
using Eltetec.Recruiter.Entities;
using System.Linq;
using System.Threading.Tasks;

namespace Eltetec.Recruiter.DataAccess.SQLite.CacheService
{
    [CacheAccessServiceAttribute(typeof(CommentEntity))]
    public class CommentCacheService : SQLiteCacheService<CommentEntity, Comment>
    {
        public CommentCacheService(SQLiteDataProvider provider) : base(provider, typeof(Comment)) { }

        public override async Task UpdateData(CommentEntity entity, int pk = -1)
        {
            var dto = Comment.FromEntity(entity);

            // The default -1 keeps the LocalId that FromEntity set. Any other value forces the row
            // key, as AddCommentCommand does with its LocalId.
            if(pk != -1)
                dto.LocalId = pk;

            // The entity does not know its application, so the stored row's link is kept.
            dto.ApplicationId = (await Provider.Find<Comment>(dto.LocalId))?.ApplicationId ?? 0;
            await Provider.Update(dto);
        }

        public override async Task CacheData(CommentEntity entity, System.Threading.CancellationTokenSource cancellationToken = null, System.IProgress<Common.DataAccess.DownloadBytesProgress> progessReporter = null)
        {
            var dto = Comment.FromEntity(entity);

            // The cancellation source and the progress reporter are not used.
            await Provider.InsertOrUpdate(dto);
        }

        /// <summary>
        /// The key is tried first as a local key and then as a DistantId, so one id works before
        /// and after the server has assigned its own. Null when neither matches.
        /// </summary>
        public override async Task<CommentEntity> Get(int pk)
        {
            var comment = await Provider.Find<Comment>(pk);

            if (comment == null)
            {
                // Reached only when no row has this LocalId, so a LocalId match wins over a
                // DistantId match with the same number.
                comment = (await Provider.FindBy<Comment>((comment) => comment.DistantId == pk)).FirstOrDefault();
                return comment?.ToEntity();
            }
            else
                return comment.ToEntity();
        }

        public override async Task<bool> IsCached(CommentEntity entity)
        {
            // Same two-step lookup as Get. Any exception from the provider makes this return
            // false.
            try
            {
                if (await Provider.Find<Comment>(entity.Id) != null)
                    return true;
                else
                {
                    if ((await Provider.FindBy<Comment>((comment) => comment.DistantId == entity.Id)).FirstOrDefault() != null)
                        return true;
                }
            }
            catch
            {
                // Nothing
            }

            return false;
        }

        public override async Task RemoveFromCache(CommentEntity entity)
        {
            var dto = Comment.FromEntity(entity);
            // There is no DistantId fallback here. The row removed is whichever one the provider
            // matches for the DTO built from the entity.
            await Provider.Delete(dto);
        }
    }
}
