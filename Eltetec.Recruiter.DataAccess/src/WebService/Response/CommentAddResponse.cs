/*
 * Reply to adding a comment, carrying the created comment as a CommentDescription.
 */
using Eltetec.Common.DataAccess.Providers.WebService;
using Newtonsoft.Json;

namespace Eltetec.Recruiter.DataAccess.WebService.Response
{
    public class CommentAddResponse : WebServiceResponse
    {

        public CommentDescription Commentary { get; set; }
    }
}
