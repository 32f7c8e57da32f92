/*
 * Posts evaluation add and delete calls for one candidate and criterion, passing the caller's
 * token under "apikey" apart from the form fields. Each reply is checked with
 * WebServiceStatus.Check, which throws unless the status is 200.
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
    /// Registered as the web service implementation of IEvaluationService. The server keeps one
    /// evaluation per candidate, criterion and recruiter: the caller's own.
    /// </summary>
    [DataAccessService(typeof(IEvaluationService), typeof(WebServiceProvider))]
    public class EvaluationWebService : DataService<WebServiceProvider>, IEvaluationService, IBusinessService
    {
        public EvaluationWebService(WebServiceProvider provider) : base(provider)
        {
        }

        /// <summary>
        /// idCriterion is the criterion's Id. Returns the evaluation given.
        /// </summary>
        public async Task<int> AddEvaluation(string token, int candidateId, int idCriterion, int evaluation)
        {
            // The mark travels as "value"; nothing in this method limits its range.
            var map = new Dictionary<string, string>
            {
                { "candidate_id", candidateId.ToString() }, { "criterion_id", idCriterion.ToString() }, { "value", evaluation.ToString() }
            };
            WebServiceStatus.Check(await Provider.SendAsync<AddResponse>("evaluation/add", HttpMethod.Post, map, new Dictionary<string, string> { { "apikey", token } }));
            // The result is the value passed in, echoed back after a 200 reply, not anything read
            // from the response.
            return evaluation;
        }

        public async Task<bool> DeleteEvaluation(string token, int candidateId, int idCriterion)
        {
            // An evaluation is addressed by candidate and criterion only, with no evaluation id.
            var map = new Dictionary<string, string>
            {
                { "candidate_id", candidateId.ToString() }, { "criterion_id", idCriterion.ToString() }
            };
            WebServiceStatus.Check(await Provider.SendAsync<AddResponse>("evaluation/delete", HttpMethod.Post, map, new Dictionary<string, string> { { "apikey", token } }));
            // true on success; any failure throws instead.
            return true;
        }
    }
}
