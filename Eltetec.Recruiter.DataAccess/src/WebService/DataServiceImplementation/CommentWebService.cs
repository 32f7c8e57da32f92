/*
 * Sends comment add, update and delete calls through the shared web service provider. Each is a
 * POST with form fields, plus the caller's token under "apikey". Every reply goes through
 * WebServiceStatus.Check, which throws on anything but 200.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Eltetec.Common.DataAccess;
using Eltetec.Common.DataAccess.Providers.WebService;
using Eltetec.Recruiter.DataAccess.AbstractService;
using Eltetec.Recruiter.DataAccess.WebService.Response;

namespace Eltetec.Recruiter.DataAccess.WebService.DataServiceImplementation
{
    /// <summary>
    /// Registered as the web service implementation of ICommentService. Only the comment's author
    /// may update or delete it.
    /// </summary>
    [DataAccessService(typeof(ICommentService), typeof(WebServiceProvider))]
    public class CommentWebService : DataService<WebServiceProvider>, ICommentService, IBusinessService
    {
        public CommentWebService(WebServiceProvider provider) : base(provider)
        {
        }

        /// <summary>
        /// Returns the server's id of the new comment.
        /// </summary>
        public async Task<int> AddComment(string token, int applicationId, string comment)
        {
            var map = new Dictionary<string, string>
            {
                { "application_id", applicationId.ToString() }, { "content", comment }
            };
            // The token travels in its own dictionary, apart from the form fields; the reply is
            // read as CommentAddResponse to get the new id.
            var response = await Provider.SendAsync<CommentAddResponse>("comment/add", HttpMethod.Post, map, new Dictionary<string, string> { { "apikey", token } });
            // Check throws on failure, so Commentary is read only from a 200 reply.
            WebServiceStatus.Check(response);
            return response.Commentary.Id;
        }

        public async Task<bool> UpdateComment(string token, int commentId, string newComment)
        {
            var map = new Dictionary<string, string>
            {
                { "comment_id", commentId.ToString() }, { "content", newComment }
            };
            // The reply body is discarded; the method returns true on success and otherwise
            // throws, so it never yields false.
            WebServiceStatus.Check(await Provider.SendAsync<AddResponse>("comment/update", HttpMethod.Post, map, new Dictionary<string, string> { { "apikey", token } }));
            return true;
        }

        public async Task<bool> DeleteComment(string token, int commentId)
        {
            var map = new Dictionary<string, string> { { "comment_id", commentId.ToString() } };
            // Same pattern as UpdateComment: true or an exception, never false.
            WebServiceStatus.Check(await Provider.SendAsync<AddResponse>("comment/delete", HttpMethod.Post, map, new Dictionary<string, string> { { "apikey", token } }));
            return true;
        }
    }
}
