/*
 * Builds a call to AddComment on the comment service with a token, application id and comment
 * text. After the call runs, it ties the returned int to the cached comment: when Params already
 * has a LocalId, the cached row with that key gets the returned value as its Id.
 */
using Eltetec.Common.DataAccess.Commands;
using Eltetec.Common.DataAccess.Providers.SQLite.CacheService;
using Eltetec.Recruiter.DataAccess.AbstractService;
using Eltetec.Recruiter.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Eltetec.Recruiter.DataAccess.Commands
{
    public class AddCommentCommand : UpdateDataCommand
    {
        public AddCommentCommand()
        {
        }

        public AddCommentCommand(string token, int applicationId, string comment)
           : base(typeof(ICommentService), "AddComment", typeof(int), true)
        {
            Params = new Dictionary<string, object>
            {
                { "token", token },
                { "applicationId", applicationId },
                { "comment", comment}
            };
        }

        /// <summary>
        /// Params["LocalId"] ends up holding the result whether or not a cached row was updated.
        /// Both casts to int throw if the stored value or the result is not a boxed int.
        /// </summary>
        public override async Task PostExecute(object result)
        {
            if (Params.ContainsKey("LocalId"))
            {
                var service = Context.GetCacheService<CommentEntity>();
                var entity = await service.Get((int)Params["LocalId"]);
                entity.Id = (int)result;
                await service.UpdateData(entity, (int)Params["LocalId"]);
            }

            Params["LocalId"] = result;
        }
    }
}
