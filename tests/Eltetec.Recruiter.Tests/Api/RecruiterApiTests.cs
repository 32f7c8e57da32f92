/*
 * Drives the app's recruiter, application, comment, opinion, evaluation and question proxies end
 * to end against an in-process RecruitingServer. Each test gets a fresh server, and the
 * constructor points the app at it through a WebServiceProvider on the server's BaseUrl, with a
 * new data folder. Proxies come from BusinessServiceProvider.Instance, so DomainApp.Start must run
 * before the first Proxy call. Results are checked through the proxies' return values, through a
 * later fetch, and sometimes directly in _server.State. Dispose stops the server after each test.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Eltetec.Common.Business;
using Eltetec.Common.DataAccess;
using Eltetec.Common.DataAccess.Providers.WebService;
using Eltetec.Recruiter.Business.Service.Proxy;
using Eltetec.Recruiter.Entities;
using Eltetec.Recruiter.Tests.Domain;
using RecruitingApi;
using Xunit;

namespace Eltetec.Recruiter.Tests.Api
{
    /// <summary>
    /// The five web services, called through the app's proxies on the online strategy against the
    /// stand-in server; each change is read back by the app's next fetch.
    /// </summary>
    public class RecruiterApiTests : IDisposable
    {
        /// <summary>
        /// A field initializer runs before the constructor body, so the server is already listening
        /// and BaseUrl is known when DomainApp.Start uses it; xUnit builds a new instance per test,
        /// so no server state carries over between tests.
        /// </summary>
        private readonly RecruitingHost _server = RecruitingServer.Start();

        public RecruiterApiTests()
        {
            DomainApp.Start(new WebServiceProvider(_server.BaseUrl, 15), DomainApp.NewFolder());
        }

        public void Dispose() => _server.Dispose();

        private static T Proxy<T>() where T : ProxyService => BusinessServiceProvider.Instance.GetProxy<T>();

        private static Task<RecruiterEntity> Login(string email, string password) => Proxy<RecruiterProxyService>().Login(email, password);

        private static Task<ApplicationEntity> Fetch(string token, int applicationId) => Proxy<ApplicationProxyService>().FetchApplication(token, applicationId);

        [Fact]
        public async Task LoginIsAcceptedOrRefusedWithTheReasonShown()
        {
            var alice = await Login("alice@client.example", "alice-pass");
            Assert.Equal(12, alice.Id);
            Assert.Equal("Atelier Lumière", alice.Client.Name);
            Assert.True(alice.TokenExpirationDate > DateTime.Now.AddDays(29));
            Assert.Equal(101, (await Fetch(alice.Token, 101)).Id);

            var wrong = await Assert.ThrowsAsync<RecruiterEntity.LoginErrorException>(() => Login("alice@client.example", "bruno-pass"));
            Assert.Equal(RecruiterEntity.LoginError.ErrorType.BAD_LOGIN, wrong.Error.Type);
            // Carla gives her own password, so BLOCKED comes from the account's state rather than
            // from a bad password.
            var blocked = await Assert.ThrowsAsync<RecruiterEntity.LoginErrorException>(() => Login("carla@client.example", "carla-pass"));
            Assert.Equal(RecruiterEntity.LoginError.ErrorType.BLOCKED, blocked.Error.Type);
        }

        [Fact]
        public async Task AccountsAreListedSwitchedAndClosed()
        {
            var recruiters = Proxy<RecruiterProxyService>();
            var alice = await Login("alice@client.example", "alice-pass");

            var siblings = await recruiters.GetSiblings(alice.Token);
            // The ids are sorted before the comparison because the order of the sibling list is
            // not fixed.
            Assert.Equal(new[] { 12, 13 }, siblings.Select(r => r.Id).OrderBy(id => id));
            Assert.Equal(2, siblings.Single(r => r.Id == 13).Client.Id);

            // Switching by client id 2 gives account 13, the sibling whose client is 2 in the
            // assertion above.
            var other = await recruiters.LoginWithToken(alice.Token, 2);
            Assert.Equal(13, other.Id);
            Assert.True(await recruiters.LogConnection(other.Token));
            // Reading the count from _server.State shows the call reached the server, not just
            // that the proxy returned true.
            Assert.Equal(1, _server.State.FindAccount(13).Connections);
            // Application 101 belongs to client 1: the other account is refused it.
            await Assert.ThrowsAnyAsync<Exception>(() => Fetch(other.Token, 101));

            await recruiters.Logout(other.Token, 13);
            await Assert.ThrowsAsync<UnauthorizedAccessException>(() => Proxy<ApplicationProxyService>().FetchApplications(other.Token, 13, 5, 0, ApplicationEntity.Filter.All));
            // After the logout, the other account's token is refused, while alice's token still
            // works, so the logout ends only the account it names.
            Assert.Equal(101, (await Fetch(alice.Token, 101)).Id);
        }

        [Fact]
        public async Task CommentsOpinionsEvaluationsAndTheOpenedNoticeReachTheServer()
        {
            string token = (await Login("alice@client.example", "alice-pass")).Token;
            var comments = Proxy<CommentProxyService>();

            // AddComment returns the new comment's id, which each later check uses to find that
            // comment in a fresh fetch of application 101.
            int id = await comments.AddComment(token, 101, "Call her back");
            Assert.Equal("Call her back", (await Fetch(token, 101)).Comments.Single(c => c.Id == id).Content);
            Assert.True(await comments.UpdateComment(token, id, "Hired"));
            Assert.Equal("Hired", (await Fetch(token, 101)).Comments.Single(c => c.Id == id).Content);
            Assert.True(await comments.DeleteComment(token, id));
            Assert.DoesNotContain((await Fetch(token, 101)).Comments, c => c.Id == id);

            // The opinion value -1 is both sent and expected back as the call's result.
            Assert.Equal(-1, await Proxy<OpinionProxyService>().AddOpinion(token, 101, -1));
            Assert.Equal(-1, (await Fetch(token, 101)).Opinions.Single(o => o.Recruiter.Id == 12).Opinion);
            Assert.True(await Proxy<OpinionProxyService>().DeleteOpinion(token, 101));
            Assert.DoesNotContain((await Fetch(token, 101)).Opinions, o => o.Recruiter.Id == 12);

            // The evaluation and opened calls take 501 where the other calls take 101, yet their
            // effects are read under application 101 and its candidate.
            await Proxy<EvaluationProxyService>().AddEvaluation(token, 501, 9, 2);
            Assert.Equal(2, (await Fetch(token, 101)).Candidate.Evaluations.Single(e => e.Recruiter.Id == 12 && e.Criterion.Id == 9).Evaluation);
            Assert.True(await Proxy<EvaluationProxyService>().DeleteEvaluation(token, 501, 9));
            Assert.DoesNotContain((await Fetch(token, 101)).Candidate.Evaluations, e => e.Recruiter.Id == 12 && e.Criterion.Id == 9);

            Assert.False((await Fetch(token, 101)).Opened);
            Assert.True(await Proxy<QuestionProxyService>().NotifyOpened(token, 501, 2));
            Assert.True((await Fetch(token, 101)).Opened);
            // Opened is checked both through the app's fetch and directly on answer 2 in the
            // server's state.
            Assert.True(_server.State.Applications.Single(a => a.Id == 101).Answers.Single(a => a.QuestionId == 2).Opened);
        }
    }
}
