/*
 * Runs the recruiter domain end to end, with each test calling DomainApp.Start on a fresh or
 * reused temporary folder. The remote is one of three things. It may be a real WebServiceProvider
 * against a Listener, or one aimed at a free port with nothing on it. It may also be TestRemote,
 * whose reachability the test sets and whose comment calls are recorded. HeldCommandCache makes
 * the restore of queued commands wait until the test has registered RemoteComments.
 * PolledApplications lets a test choose when new applications arrive. DataAccessService.Instance
 * and BusinessServiceProvider.Instance are set by the latest Start, so each test works on what it
 * last started.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Eltetec.Common.Business;
using Eltetec.Common.DataAccess;
using Eltetec.Common.DataAccess.Cache;
using Eltetec.Common.DataAccess.Commands;
using Eltetec.Common.DataAccess.Providers.SQLite;
using Eltetec.Common.DataAccess.Providers.SQLite.CacheService;
using Eltetec.Common.DataAccess.Providers.WebService;
using Eltetec.Common.Entities.Exceptions;
using Eltetec.Common.Helpers.File;
using Eltetec.Recruiter.Business.Service.Proxy;
using Eltetec.Recruiter.DataAccess.AbstractService;
using Eltetec.Recruiter.DataAccess.WebService.Response;
using Eltetec.Recruiter.Entities;
using Eltetec.Recruiter.Entities.AnswerContent;
using Eltetec.Recruiter.Helpers.Config;
using Newtonsoft.Json;
using Xunit;

namespace Eltetec.Recruiter.Tests.Domain
{
    /// <summary>
    /// The recruiter domain through its models and proxies, on the SQLite cache in a temporary
    /// folder and a listener on 127.0.0.1 for the server.
    /// </summary>
    public class DomainTests
    {
        /// <summary>
        /// A server answer for application 101: video, text, date, single-choice and
        /// multiple-choice answers, one evaluation, comment 31, one opinion and one requisite file.
        /// The caching test serves it with VIDEO and FILES/ replaced by listener URLs. The offline
        /// comment test deserializes it as it stands.
        /// </summary>
        private const string Details = @"{""application"":{""id"":101,""read"":false,""folder"":""shortlisted"",""updated_at"":""2024-05-02T10:00:00+02:00"",
 ""user"":{""first_name"":""Bart"",""last_name"":""Simpson"",""email"":""bart@mail.example"",""phone"":""0600000000""},
 ""campaign"":{""name"":""Barman"",""matching"":true,""criterions"":[{""id"":7,""label"":""Motivation"",""order"":1}]},
 ""candidate"":{""id"":501,""score"":12,""available"":true,""validated_at"":""2024-05-01T15:25:36+02:00"",
  ""evaluations"":[{""date"":""2024-05-03T09:10:22+02:00"",""criteria"":""1"",""value"":4.0,""recruiter"":{""id"":12,""name"":""Marge Recruiter""}}],
  ""questions"":[
   {""id"":1,""name"":""Présentez-vous"",""answer_type"":""video"",""choices"":[],""answer"":{""id"":900,""answer"":""VIDEO"",""size"":2048,""choices"":[]}},
   {""id"":2,""name"":""Pourquoi ?"",""answer_type"":""text"",""answer"":{""id"":901,""answer"":""Parce que.""}},
   {""id"":3,""name"":""Disponible le"",""answer_type"":""date"",""answer"":{""id"":902,""answer"":""2024-06-01""}},
   {""id"":4,""name"":""Permis ?"",""answer_type"":""choice"",""max_choices"":1,""choices"":[{""id"":41,""name"":""Oui"",""score"":2},{""id"":42,""name"":""Non"",""score"":-1}],""answer"":{""id"":903,""choices"":[{""id"":41}]}},
   {""id"":5,""name"":""Langues"",""answer_type"":""choice"",""max_choices"":3,""choices"":[{""id"":51,""name"":""FR"",""score"":1},{""id"":52,""name"":""EN"",""score"":1},{""id"":53,""name"":""DE"",""score"":0}],""answer"":{""id"":904,""choices"":[{""id"":51},{""id"":52}]}}]},
 ""comments"":[{""id"":31,""content"":""Bon profil"",""date"":""2024-05-03T09:00:00+02:00"",""recruiter"":{""id"":12,""name"":""Marge Recruiter""}}],
 ""opinions"":[{""value"":""up"",""recruiter"":{""id"":12,""name"":""Marge Recruiter""}}],
 ""requisites"":[{""file"":{""id"":71,""url"":""FILES/cv.pdf"",""uploaded"":true},""requisite"":{""id"":3,""name"":""CV"",""initials"":""CV""}}]}}";

        /// <summary>
        /// A remote whose reachability the test sets, with the comment service that the web
        /// services do not have yet.
        /// </summary>
        public class TestRemote : RemoteDataProvider
        {
            /// <summary>
            /// Up is what the next CheckReachability reports. Calls records the comment calls in
            /// the order they were made.
            /// </summary>
            public bool Up = true;
            public List<string> Calls = new List<string>();

            public override Task<bool> CheckReachability()
            {
                // OnConnectionChanged fires only when the state changes, so repeated checks with
                // the same Up give one notification.
                if (IsConnected != Up)
                {
                    IsConnected = Up;
                    OnConnectionChanged();
                }
                return Task.FromResult(Up);
            }
        }

        /// <summary>
        /// Records each call on its provider. AddComment always answers 77, the server id the
        /// restart test expects in the replayed update. DeleteComment always throws
        /// RemoteUnreachableException.
        /// </summary>
        public class RemoteComments : DataService<TestRemote>, ICommentService
        {
            public RemoteComments(TestRemote provider) : base(provider) { }

            public Task<int> AddComment(string token, int applicationId, string comment)
            {
                Provider.Calls.Add($"add {applicationId} {comment}");
                return Task.FromResult(77);
            }

            public Task<bool> UpdateComment(string token, int commentId, string newComment)
            {
                Provider.Calls.Add($"update {commentId} {newComment}");
                return Task.FromResult(true);
            }

            public Task<bool> DeleteComment(string token, int commentId) => throw new RemoteUnreachableException();
        }

        /// <summary>
        /// Holds the restore of the queue until the test's remote comment service is registered.
        /// </summary>
        private class HeldCommandCache : ICommandCacheService
        {
            private readonly CommandCacheService _inner;
            /// <summary>
            /// Completed by the test to let GetAll through.
            /// </summary>
            public readonly TaskCompletionSource<bool> Release = new TaskCompletionSource<bool>();

            public HeldCommandCache(SQLiteDataProvider sqlite) { _inner = new CommandCacheService(sqlite); }
            public Task InsertCommand(UpdateDataCommand command) => _inner.InsertCommand(command);
            public Task DeleteCommand(UpdateDataCommand command) => _inner.DeleteCommand(command);
            /// <summary>
            /// Inserts and deletes pass straight through. GetAll waits on Release before reading,
            /// so restoring the queue at Start stalls until SetResult is called.
            /// </summary>
            public async Task<List<UpdateDataCommand>> GetAll() { await Release.Task; return await _inner.GetAll(); }
        }

        [Fact]
        public async Task CachedApplicationIsReadBackOfflineWithItsAnswersFolderAndDiscussion()
        {
            WebServiceProvider remote;
            Business.Models.RecruiterModel recruiter;
            // Everything that needs the server runs inside this block. Once it is disposed, the
            // same remote can only fail.
            using (var server = new Listener())
            {
                var files = server.Url + "files/";
                // The video and CV URLs point at routes on this listener, so the downloads
                // succeed.
                server.Routes["/v1/application/101"] = (200, Encoding.UTF8.GetBytes(Details.Replace("VIDEO", files + "v900.mp4").Replace("FILES/", files)));
                server.Routes["/v1/candidate/can_evaluate?id=501"] = (200, Encoding.UTF8.GetBytes(@"{""can_evaluate"":true}"));
                // 2048 bytes, the size the video answer declares in Details.
                server.Routes["/files/v900.mp4"] = (200, new byte[2048]);
                server.Routes["/files/cv.pdf"] = (200, Encoding.UTF8.GetBytes("%PDF"));
                remote = new WebServiceProvider(server.Url + "v1/", 5);
                await DomainApp.Start(remote, DomainApp.NewFolder());
                recruiter = await DomainApp.SignIn();

                var model = await recruiter.FetchApplication(101);
                // Kept in the cache, without its details, as the candidate list keeps it.
                await DataAccessService.Instance.CacheManager.CacheData(new ApplicationEntity.Builder { Id = 101, Recruiter = recruiter.Entity, Campaign = model.Campaign, Candidate = new CandidateEntity() }.Build());
                await model.FetchDetails();
                // A cancelled download stores nothing, takes the application's entry out of the
                // cache and is not shown as cached.
                var cancelled = new CancellationTokenSource();
                // The token is cancelled before the call, so the download stops at once.
                cancelled.Cancel();
                await model.CacheDetails(cancelled);
                Assert.False(model.DetailsCached);
                Assert.False(await model.CheckIfCached());
                // With no token, the details are downloaded and stored in full.
                await model.CacheDetails();
                Assert.True(model.DetailsCached);
            }
            // With the listener closed, the remote reports unreachable, so what follows reads from
            // the cache.
            Assert.False(await remote.CheckReachability());

            // Comment 31 is deleted while offline.
            await BusinessServiceProvider.Instance.GetProxy<CommentProxyService>().DeleteComment("tok-12", 31);
            var cached = (await recruiter.FetchApplication(101)).Entity;

            Assert.True(cached.FromCache);
            // The folder "shortlisted" from Details is read back as Shortlist.
            Assert.Equal(ApplicationEntity.ApplicationFolder.Shortlist, cached.Folder);
            Assert.Equal(CandidateEntity.CandidateStatus.FINISH, cached.Candidate.Status);
            // Keyed by question ids 1 to 5 from Details.
            var answers = cached.Candidate.Answers.ToDictionary(a => a.Question.Id);
            var video = (VideoAnswerContentEntity)answers[1].Content;
            Assert.Equal(AnswerEntity.AnswerType.Video, answers[1].Type);
            // The video was stored locally under a name built from answer id 900, and the file
            // keeps the 2048 bytes served.
            Assert.Equal(FileManagement.GetApplicationPath("video900.mp4"), video.VideoUrl);
            Assert.Equal(2048, FileManagement.GetFileSize(video.VideoUrl));
            Assert.Equal("Parce que.", ((TextAnswerContentEntity)answers[2].Content).Text);
            Assert.Equal("2024-06-01", ((DateAnswerContentEntity)answers[3].Content).Date);
            Assert.Equal(AnswerEntity.AnswerType.SimpleChoice, answers[4].Type);
            // Choice 41 was answered, so "Oui" is selected with score 2, and "Non" is not, with
            // score -1.
            Assert.Equal(new[] { "Oui:True:2", "Non:False:-1" }, ((SimpleChoiceAnswerContentEntity)answers[4].Content).Choices.Select(c => $"{c.Text}:{c.Selected}:{c.Score}"));
            Assert.Equal(AnswerEntity.AnswerType.MultipleChoice, answers[5].Type);
            // Choices 51 and 52 were answered and 53 was not.
            Assert.Equal(new[] { true, true, false }, ((MultipleChoiceAnswerContentEntity)answers[5].Content).Choices.Select(c => c.Selected));
            var evaluation = Assert.Single(cached.Candidate.Evaluations);
            // The value 4.0 comes back as 4, and criteria "1" resolves to the campaign's only
            // criterion.
            Assert.Equal((4, "Motivation", 12), (evaluation.Evaluation, evaluation.Criterion.Name, evaluation.Recruiter.Id));
            // The opinion "up" is read back as 1.
            Assert.Equal(1, Assert.Single(cached.Opinions).Opinion);
            // The comment deleted offline stays deleted.
            Assert.Empty(cached.Comments);
            var requisite = Assert.Single(cached.Requisites);
            // The requisite URL now names a local file, holding the body the listener served.
            Assert.Equal("%PDF", File.ReadAllText(FileManagement.GetApplicationPath(requisite.Url)));
        }

        [Fact]
        public async Task CommentsChangedOfflineAreSentAfterARestartWithTheServerId()
        {
            var folder = DomainApp.NewFolder();
            // The remote is down from its first check, so comments made below go to the queue.
            var remote = new TestRemote { Up = false };
            var sqlite = await DomainApp.Start(remote, folder);
            await remote.CheckReachability();
            var recruiter = await DomainApp.SignIn();
            // Details is deserialized into an entity and cached under the signed-in recruiter,
            // with no server involved.
            var application = JsonConvert.DeserializeObject<ApplicationDetailsResponse>(Details).Application.ToEntity();
            application.Recruiter = recruiter.Entity;
            await DataAccessService.Instance.CacheManager.CacheData(application);

            var comments = BusinessServiceProvider.Instance.GetProxy<CommentProxyService>();
            // Offline, AddComment returns a local id.
            var localId = await comments.AddComment("tok-12", 101, "Vu au salon");
            await comments.UpdateComment("tok-12", localId, "A revoir");
            // The add and the update are each stored as a SerializedCommand. The test waits until
            // both are in SQLite.
            await DomainApp.WaitFor(async () => (await sqlite.GetAll<SerializedCommand>()).Count == 2);
            // Read back and cached again, the comment made offline still has no server id; an id
            // that is no comment's finds none.
            await DataAccessService.Instance.CacheManager.CacheData(await DataAccessService.Instance.CacheManager.GetCached(application));
            Assert.Equal(0, (await sqlite.Find<DataAccess.SQLite.DTO.Comment>(localId)).DistantId);
            Assert.Null(await DataAccessService.Instance.CacheManager.Get<CommentEntity>().Get(999));

            // Up is true by default, so the restarted domain sees a reachable remote.
            var restarted = new TestRemote();
            HeldCommandCache held = null;
            // Same folder, so the queued commands are still there. The factory keeps a reference
            // to the hold so it can be released below.
            var restartedSqlite = await DomainApp.Start(restarted, folder, s => held = new HeldCommandCache(s));
            // Registered while the hold is on, so replayed commands find RemoteComments. Without
            // the hold, the queue could be replayed before this line.
            DataAccessService.Instance.RegisterService(typeof(ICommentService), typeof(TestRemote), typeof(RemoteComments));
            held.Release.SetResult(true);
            // An empty queue means every command has been sent and deleted.
            await DomainApp.WaitFor(async () => (await restartedSqlite.GetAll<SerializedCommand>()).Count == 0);

            // The update went out with 77, the id AddComment returned, not the local id.
            Assert.Equal(new[] { "add 101 Vu au salon", "update 77 A revoir" }, restarted.Calls);
            var cached = await DataAccessService.Instance.CacheManager.GetCached(application);
            // The cached comment now has server id 77 and the updated text.
            Assert.Contains(cached.Comments, c => c.Id == 77 && c.Content == "A revoir");
        }

        [Fact]
        public async Task NewCandidatesJoinTheListOnTheMainThread()
        {
            await DomainApp.Start(new TestRemote { Up = false }, DomainApp.NewFolder());
            var signedIn = await DomainApp.SignIn();
            var service = new PolledApplications();
            var recruiter = new Business.Models.RecruiterModel(signedIn.Entity, service, null, null);
            // The list starts with application 1 only.
            await recruiter.FetchCandidates(20, 0);

            // The list polls from the main thread; the answer comes while the main thread is busy.
            Task poll = null;
            // The poll starts and gets its answer at once, then the main thread sleeps for 500 ms.
            // A result applied on the main thread cannot land until this callback returns, so the
            // count stays at one.
            var changedMeanwhile = await Xamarin.Forms.Device.InvokeOnMainThreadAsync(() =>
            {
                poll = recruiter.FetchNewCandidates();
                service.NewOnes.SetResult(Tuple.Create(1, new List<ApplicationEntity> { PolledApplications.Application(2) }));
                Thread.Sleep(500);
                return recruiter.Candidates.Count != 1;
            });
            // Once the main thread is free, the poll finishes and applies its result.
            await poll;

            Assert.False(changedMeanwhile);
            // The new candidate 2 comes before the existing candidate 1.
            Assert.Equal(new[] { 2, 1 }, recruiter.Candidates.Select(c => c.Id));
        }

        /// <summary>
        /// One application in the list, and the new ones once the test gives them.
        /// </summary>
        public class PolledApplications : IApplicationService
        {
            /// <summary>
            /// FetchNewApplications returns this task, so new applications arrive only when the
            /// test sets the result.
            /// </summary>
            public readonly TaskCompletionSource<Tuple<int, List<ApplicationEntity>>> NewOnes = new TaskCompletionSource<Tuple<int, List<ApplicationEntity>>>();

            /// <summary>
            /// The id is also used as the day of the candidate's finished date, so it must be a
            /// valid day of that month.
            /// </summary>
            public static ApplicationEntity Application(int id) => new ApplicationEntity.Builder
            {
                Id = id,
                Candidate = new CandidateEntity.Builder { Id = id, FinishedDate = new DateTime(2024, 5, id) }.Build()
            }.Build();

            /// <summary>
            /// Always reports a total of 1, with application 1.
            /// </summary>
            public Task<Tuple<int, List<ApplicationEntity>>> FetchApplications(string token, int recruiterId, int quantity, int offset, ApplicationEntity.Filter filter, string search = null)
                => Task.FromResult(Tuple.Create(1, new List<ApplicationEntity> { Application(1) }));
            public Task<Tuple<int, List<ApplicationEntity>>> FetchNewApplications(string token, DateTime date) => NewOnes.Task;
            /// <summary>
            /// The remaining members throw, so a test that reaches them fails.
            /// </summary>
            public Task<ApplicationEntity> FetchApplication(string token, int applicationId) => throw new NotImplementedException();
            public Task<bool> UpdateFolder(string token, int applicationId, ApplicationEntity.ApplicationFolder folder) => throw new NotImplementedException();
            public Task<List<ApplicationUpdateAtEntity>> FetchLastUpdate(string token, List<int> applicationIds) => throw new NotImplementedException();
            public Task<bool> CanEvaluate(string token, int candidateId) => throw new NotImplementedException();
        }

        [Fact]
        public async Task SettingsSavedAreReadBackAfterARestart()
        {
            var folder = DomainApp.NewFolder();
            // Nothing listens on this port, so remote calls through this provider fail.
            var offline = new WebServiceProvider(DomainApp.FreeUrl(), 1);
            await DomainApp.Start(offline, folder);
            // Saved while the remote is unreachable.
            await BusinessServiceProvider.Instance.GetProxy<SettingsProxyService>().UpdateSettings(new SettingsEntity
            {
                ApplicationCacheDuration = TimeSpan.FromDays(10),
                ApplicationsDisplayedNumber = 20,
                AuthorizeCacheWithMobileData = true
            });

            // Starting again on the same folder is a restart, so the settings must come back from
            // what was stored there.
            await DomainApp.Start(offline, folder);
            var settings = await BusinessServiceProvider.Instance.GetProxy<SettingsProxyService>().GetSettings();

            // Ten days reads back as Days 10.
            Assert.Equal((10, 20, true), (settings.ApplicationCacheDuration.Days, settings.ApplicationsDisplayedNumber, settings.AuthorizeCacheWithMobileData));
        }

        [Fact]
        public async Task RemoteConfigTellsMaintenanceAndUpdateAndKeepsTheLastOneOnFailure()
        {
            // Only the host's properties file is set up; no data layer is started for this test.
            AndroidHost.Host.Setup(Path.Combine(DomainApp.NewFolder(), "properties.json"));
            using (var server = new Listener())
            {
                server.Routes["/maintenance"] = (200, Encoding.UTF8.GetBytes(@"{""maintenance"":true,""min_version"":""0.9.0"",""store_url"":""market://app"",""password_recovery_url"":""https://x/forgot""}"));
                server.Routes["/old"] = (200, Encoding.UTF8.GetBytes(@"{""maintenance"":false,""min_version"":""2.0.0"",""store_url"":""market://app""}"));
                server.Routes["/broken"] = (500, Encoding.UTF8.GetBytes("{}"));
                var config = new ConfigManager();

                var maintenance = await config.FetchRemoteConfigAsync(server.Url + "maintenance");
                // Maintenance and the store and recovery URLs pass through. With min_version 0.9.0
                // no update is needed.
                Assert.Equal((true, false, "market://app", "https://x/forgot"), (maintenance.IsUnderMaintenance, maintenance.NeedUpdate, maintenance.StoreUrl, maintenance.PasswordRecoveryUrl));

                var old = await config.FetchRemoteConfigAsync(server.Url + "old");
                // Here min_version 2.0.0 gives NeedUpdate true.
                Assert.Equal((false, true), (old.IsUnderMaintenance, old.NeedUpdate));

                // A 500 answer makes FetchRemoteConfigAsync throw an HttpRequestException.
                await Assert.ThrowsAnyAsync<HttpRequestException>(() => config.FetchRemoteConfigAsync(server.Url + "broken"));
                // After the failure, RemoteConfig still holds the last successful result, the same
                // instance.
                Assert.Same(old, config.RemoteConfig);
            }
        }
    }
}
