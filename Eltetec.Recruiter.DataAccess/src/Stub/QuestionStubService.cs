/*
 * Implements IQuestionService for the stub provider. NotifyOpened returns true through Task.Run
 * for any token, candidate and question, and stores nothing.
 */
namespace Eltetec.Recruiter.DataAccess.Stub
{
    using Eltetec.Common.DataAccess;
    using Eltetec.Common.DataAccess.Providers.Stub;
    using Eltetec.Recruiter.DataAccess.AbstractService;
    using System.Threading.Tasks;

    [DataAccessService(typeof(IQuestionService), typeof(StubDataProvider))]
    public class QuestionStubService : DataService<StubDataProvider>, IQuestionService
    {
        public QuestionStubService(StubDataProvider provider) : base(provider)
        {
        }

        public async Task<bool> NotifyOpened(string token, int candidateId, int questionId = 0)
        {
            return await Task.Run(() =>
            {
                return true;
            });
        }
    }
}
