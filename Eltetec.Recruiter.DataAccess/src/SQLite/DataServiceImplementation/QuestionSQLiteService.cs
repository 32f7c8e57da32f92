/*
 * Records that a candidate opened either their whole application or one question's answer. It
 * first finds the candidate's application through the SQLite provider. For a question, it then
 * finds the answer linking that application to that question. Without a question id only the
 * application row is written back, and with one only the answer row is written.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Eltetec.Common.DataAccess;
using Eltetec.Common.DataAccess.Providers.SQLite;
using Eltetec.Recruiter.DataAccess.AbstractService;
using Eltetec.Recruiter.DataAccess.SQLite.DTO;

namespace Eltetec.Recruiter.DataAccess.SQLite.DataServiceImplementation
{
    [DataAccessService(typeof(IQuestionService), typeof(SQLiteDataProvider))]
    public class QuestionSQLiteService : SQLiteService, IQuestionService
    {
        public QuestionSQLiteService(SQLiteDataProvider provider) : base(provider)
        {
        }
        
        /// <summary>
        /// A questionId of -1, the default, selects the application case, and any other value
        /// targets a single answer. Missing rows are skipped without error, so the result is always
        /// true.
        /// </summary>
        public async Task<bool> NotifyOpened(string token, int candidateId, int questionId = -1)
        {
            if (questionId == -1)
            {
                // If the candidate has several applications, only the first one the provider
                // returns is marked.
                var application = (await Provider.FindBy<Application>(dto => dto.CandidateId == candidateId)).FirstOrDefault();
                if (application != null)
                {
                    application.Opened = true;
                    application.OpenedDate = DateTime.Now;
                    await Provider.Update(application);
                }
            }
            else
            {
                var application = (await Provider.FindBy<Application>(dto => dto.CandidateId == candidateId)).FirstOrDefault();
                if (application != null)
                {
                    // The answer must match both the question and this application, so another
                    // candidate's answer to the same question is never touched.
                    var answer = (await Provider.FindBy<Answer>(a => a.QuestionId == questionId && a.ApplicationId == application.Id)).FirstOrDefault();
                    if (answer != null)
                    {
                        answer.Opened = true;
                        application.OpenedDate = DateTime.Now;
                        await Provider.Update(answer);
                    }
                }
            }
            
            return true;
        }
    }
}
