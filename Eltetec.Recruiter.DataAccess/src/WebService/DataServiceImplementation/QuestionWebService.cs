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
    /// Registered as the web service implementation of IQuestionService.
    /// </summary>
    [DataAccessService(typeof(IQuestionService), typeof(WebServiceProvider))]
    public class QuestionWebService : DataService<WebServiceProvider>, IQuestionService, IBusinessService
    {
        public QuestionWebService(WebServiceProvider provider) : base(provider)
        {
        }

        /// <summary>
        /// The server marks the candidate's application read and, when a question id other than -1
        /// is given, that answer opened. question_id is sent only in that case.
        /// </summary>
        public async Task<bool> NotifyOpened(string token, int candidateId, int questionId = -1)
        {
            var map = new Dictionary<string, string> { { "candidate_id", candidateId.ToString() } };
            if (questionId != -1)
            {
                map.Add("question_id", questionId.ToString());
            }

            WebServiceStatus.Check(await Provider.SendAsync<AddResponse>("candidate/opened", HttpMethod.Post, map, new Dictionary<string, string> { { "apikey", token } }));
            return true;
        }
    }
}
