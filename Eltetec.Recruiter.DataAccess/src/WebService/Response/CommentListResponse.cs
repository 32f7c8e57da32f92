/*
 * Reply listing comments; each CommentDescription can become a CommentEntity through its ToEntity
 * method.
 */
using Eltetec.Common.DataAccess.Providers.WebService;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Eltetec.Recruiter.DataAccess.WebService.Response
{
    public class CommentListResponse : WebServiceResponse
    {
        #region Public properties

        public List<CommentDescription> Comments { get; set; }

        #endregion
    }
}
