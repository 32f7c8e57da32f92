/*
 * Builds the data-access layer from test-only services and providers the way the app does, then
 * checks how commands are routed, cached and replayed, and how the web providers report answers
 * and failures. Start wires a remote, a local and optionally a SQLite provider into
 * DataAccessService, hands its dispatcher to BusinessServiceProvider and returns the note proxy.
 * Proxy calls become commands naming an INoteService method; DataAccessService runs them on
 * LocalNotes or RemoteNotes depending on the remote's reachability, which TestRemote changes only
 * through CheckReachability. The later tests talk to a real HttpListener on a loopback port.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using AndroidHost;
using Eltetec.Common.Business;
using Eltetec.Common.DataAccess;
using Eltetec.Common.DataAccess.Cache;
using Eltetec.Common.DataAccess.Commands;
using Eltetec.Common.DataAccess.Providers;
using Eltetec.Common.DataAccess.Providers.SQLite;
using Eltetec.Common.DataAccess.Providers.SQLite.CacheService;
using Eltetec.Common.DataAccess.Providers.WebService;
using Eltetec.Common.Entities.Exceptions;
using Xunit;

namespace Eltetec.Recruiter.Tests.Core
{
    /// <summary>
    /// The data-access core joined as App.InitServices joins it, over test-only services: a proxy
    /// sends commands that DataAccessService routes to the remote or the local service.
    /// </summary>
    public class DataCoreTests
    {
        public interface INoteService : IBusinessService
        {
            /// <summary>
            /// count defaults to 3; the parameter-matching test relies on that default being
            /// applied when a command leaves count out.
            /// </summary>
            Task<string> Describe(string name, int count = 3);
            Task<string> Where();
            Task<bool> Append(string text);
        }

        public class TestLocal : LocalDataProvider
        {
            /// <summary>
            /// Records every text LocalNotes appends, so a test can see what ran locally.
            /// </summary>
            public List<string> Appended = new List<string>();
        }

        /// <summary>
        /// A remote whose reachability the test sets; its service fails as the web services do.
        /// </summary>
        public class TestRemote : RemoteDataProvider
        {
            /// <summary>
            /// The test sets Up, then calls CheckReachability to make the change take effect.
            /// </summary>
            public bool Up = true;
            public List<string> Appended = new List<string>();

            public override Task<bool> CheckReachability()
            {
                // OnConnectionChanged is raised only when the state actually changes, so a second
                // check with the same Up is silent.
                if (IsConnected != Up)
                {
                    IsConnected = Up;
                    OnConnectionChanged();
                }
                return Task.FromResult(Up);
            }
        }

        public class FailingOnceRemote : TestRemote
        {
            public int Checks;

            public override Task<bool> CheckReachability()
            {
                // The first check throws and every later one behaves as TestRemote; the poll test
                // counts on the poll surviving that first throw.
                if (++Checks == 1)
                    throw new HttpRequestException();
                return base.CheckReachability();
            }
        }

        /// <summary>
        /// The attribute ties this class to INoteService and the local provider type; the other
        /// implementation below is tied to the remote provider type.
        /// </summary>
        [DataAccessService(typeof(INoteService), typeof(TestLocal))]
        public class LocalNotes : DataService<TestLocal>, INoteService
        {
            public LocalNotes(TestLocal provider) : base(provider) { }
            public Task<string> Describe(string name, int count = 3) => Task.FromResult("local " + name + " x" + count);
            public Task<string> Where() => Task.FromResult("local");
            public Task<bool> Append(string text) { Provider.Appended.Add(text); return Task.FromResult(true); }
        }

        [DataAccessService(typeof(INoteService), typeof(TestRemote))]
        public class RemoteNotes : DataService<TestRemote>, INoteService
        {
            public RemoteNotes(TestRemote provider) : base(provider) { }
            public Task<string> Describe(string name, int count = 3) => Task.FromResult(name + " x" + count);
            public Task<string> Where() => Task.FromResult("remote");

            public Task<bool> Append(string text)
            {
                // Throws when the remote is down, as the web services do.
                if (!Provider.Up)
                    throw new RemoteUnreachableException();
                Provider.Appended.Add(text);
                return Task.FromResult(true);
            }
        }

        /// <summary>
        /// Restored by name from the data-access assembly; a replay marks its text, as the comment
        /// commands map their local ids.
        /// </summary>
        public class AppendCommand : UpdateDataCommand
        {
            /// <summary>
            /// Parameterless constructor for a command restored from the SQLite command cache.
            /// </summary>
            public AppendCommand() { }

            public AppendCommand(string text) : base(typeof(INoteService), "Append", typeof(bool), true)
            {
                // The parameter is keyed by the method's parameter name, "text", which is how the
                // command finds the argument.
                Params = new Dictionary<string, object> { { "text", text } };
            }

            public override Task<bool> PreExecute()
            {
                // Only a command replayed from the cache is changed, so "a" sent while offline
                // reaches the remote as "replayed a".
                if (FromCache)
                    Params["text"] = "replayed " + Params["text"];
                return Task.FromResult(true);
            }
        }

        public class NoteProxy : ProxyService
        {
            public NoteProxy(ICommandDispatcher commandRouter) : base(commandRouter) { }

            /// <summary>
            /// The caller's dictionary is passed as the command parameters unchanged, so extra or
            /// missing keys reach the matching step as given.
            /// </summary>
            public async Task<string> Describe(Dictionary<string, object> parameters) =>
                (string)await CommandRouter.ExecuteFetchCommand(new GenericCommand(typeof(INoteService), "Describe", typeof(string)) { Params = parameters });

            public async Task<string> Where() =>
                (string)await CommandRouter.ExecuteFetchCommand(new GenericCommand(typeof(INoteService), "Where", typeof(string)));

            /// <summary>
            /// An update gives back the untyped result of the dispatcher.
            /// </summary>
            public Task<object> Append(string text) => CommandRouter.ExecuteUpdateCommand(new AppendCommand(text));
        }

        public class EchoResponse : WebServiceResponse
        {
            public string Value { get; set; }
        }

        private static readonly Assembly TestAssembly = typeof(DataCoreTests).Assembly;

        public DataCoreTests()
        {
            // DataAccessService tells the platform's INetworkReachability about each change.
            Host.Setup(Path.Combine(Domain.DomainApp.NewFolder(), "properties.json"));
        }

        /// <summary>
        /// The SQLite provider is optional; only when given are a cache manager and a command cache
        /// built over it, so without it nothing is stored while offline. The restart test calls
        /// Start twice over the same database file.
        /// </summary>
        private static NoteProxy Start(TestRemote remote, TestLocal local, SQLiteDataProvider sqlite = null)
        {
            var providers = new List<DataProvider> { remote, local };
            CacheManager cacheManager = null;
            CommandCacheService commandCache = null;
            if (sqlite != null)
            {
                providers.Add(sqlite);
                cacheManager = new CacheManager(TestAssembly, new List<LocalDataProvider> { sqlite });
                commandCache = new CommandCacheService(sqlite);
            }
            var dispatcher = DataAccessService.Init(TestAssembly, providers, new RemoteReachabilityService(remote), cacheManager, commandCache, true);
            BusinessServiceProvider.Init(TestAssembly, dispatcher);
            return BusinessServiceProvider.Instance.GetProxy<NoteProxy>();
        }

        /// <summary>
        /// Asks the system for a free loopback port by binding to port 0, then releases it for
        /// HttpListener to use.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static HttpListener Listen(int port)
        {
            var server = new HttpListener();
            server.Prefixes.Add($"http://127.0.0.1:{port}/");
            server.Start();
            return server;
        }

        /// <summary>
        /// Waits for one request, answers it with the given status and body and closes the
        /// response.
        /// </summary>
        private static async Task Answer(HttpListener server, int status, byte[] body)
        {
            var context = await server.GetContextAsync();
            context.Response.StatusCode = status;
            context.Response.OutputStream.Write(body);
            context.Response.Close();
        }

        [Fact]
        public async Task CommandCallsTheNamedMethodWithParametersMatchedByName()
        {
            var proxy = Start(new TestRemote(), new TestLocal());

            // "count" is left out, so it takes its default; "LocalId" names no parameter.
            Assert.Equal("memo x3", await proxy.Describe(new Dictionary<string, object> { { "LocalId", 7 }, { "name", "memo" } }));
            // Parameters are matched by name, not position, so count 5 is used whatever its place
            // in the dictionary.
            Assert.Equal("memo x5", await proxy.Describe(new Dictionary<string, object> { { "count", 5 }, { "name", "memo" } }));
        }

        [Fact]
        public async Task CommandsGoToTheLocalServiceWhileTheRemoteIsUnreachable()
        {
            var remote = new TestRemote();
            var proxy = Start(remote, new TestLocal());
            // The remote is reachable at first, so the remote service answers.
            Assert.Equal("remote", await proxy.Where());

            remote.Up = false;
            // The change of Up counts only after CheckReachability raises the connection change.
            await remote.CheckReachability();
            Assert.Equal("local", await proxy.Where());

            remote.Up = true;
            await remote.CheckReachability();
            Assert.Equal("remote", await proxy.Where());
        }

        [Fact]
        public async Task OfflineUpdatesAreKeptOverARestartAndReplayedInOrderOnceTheRemoteIsBack()
        {
            // A new database file per run keeps earlier command caches out of the test.
            var db = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db3");
            var remote = new TestRemote { Up = false };
            var local = new TestLocal();
            var sqlite = new SQLiteDataProvider(db, SQLiteDataProvider.CurrentCacheVersion);
            var proxy = Start(remote, local, sqlite);
            // The remote is reported down before any append, so both appends are routed to the
            // local service.
            await remote.CheckReachability();

            await proxy.Append("a");
            await proxy.Append("b");
            Assert.Equal(new[] { "a", "b" }, local.Appended);
            // Each offline update is run locally and also stored as one serialized command, two in
            // all.
            Assert.Equal(2, (await sqlite.GetAll<SerializedCommand>()).Count);

            // Restart over the same database, the remote still down at first.
            var restarted = new TestRemote { Up = false };
            var restartedSqlite = new SQLiteDataProvider(db, SQLiteDataProvider.CurrentCacheVersion);
            // A second stack over the same database file, as after an app restart; the first
            // remote must receive nothing from it.
            Start(restarted, new TestLocal(), restartedSqlite);
            await restarted.CheckReachability();
            restarted.Up = true;
            await restarted.CheckReachability();

            // Polls up to 100 times every 100 ms, about 10 seconds, until the replay has emptied
            // the stored commands.
            for (var i = 0; i < 100 && (await restartedSqlite.GetAll<SerializedCommand>()).Count > 0; i++)
                await Task.Delay(100);
            Assert.Empty(await restartedSqlite.GetAll<SerializedCommand>());
            // Replay goes to the new remote in the order stored, with PreExecute marking each
            // text.
            Assert.Equal(new[] { "replayed a", "replayed b" }, restarted.Appended);
            Assert.Empty(remote.Appended);
        }

        [Fact]
        public async Task WebServiceAnswerCarriesItsStatusCodeAndBody()
        {
            var port = FreePort();
            using (var server = Listen(port))
            {
                // Requests go to this base address plus the relative path; the provider's second
                // argument is passed as 5.
                var provider = new WebServiceProvider($"http://127.0.0.1:{port}/v1/", 5);
                var sending = provider.SendAsync<EchoResponse>("application/list.json?page=2", HttpMethod.Post,
                    new Dictionary<string, string> { { "folder", "1" } }, new Dictionary<string, string> { { "apikey", "token" } });

                var context = await server.GetContextAsync();
                // The relative path keeps its query after the base path, headers are sent as given
                // and the form fields make the body "folder=1".
                Assert.Equal("/v1/application/list.json?page=2", context.Request.Url.PathAndQuery);
                Assert.Equal("token", context.Request.Headers["apikey"]);
                Assert.Equal("folder=1", new StreamReader(context.Request.InputStream).ReadToEnd());
                context.Response.StatusCode = 401;
                context.Response.OutputStream.Write(Encoding.UTF8.GetBytes("{\"value\":\"denied\"}"));
                context.Response.Close();

                var response = await sending;
                // A 401 answer is not a network failure: the code is kept and the JSON body is
                // still read into Value.
                Assert.Equal(HttpStatusCode.Unauthorized, response.Code);
                Assert.True(response.NetworkIsAvailable);
                Assert.Equal("denied", response.Value);
            }
        }

        [Fact]
        public async Task NetworkFailureIsReportedOnTheResponseAndReachabilityChangesAreSignalled()
        {
            var port = FreePort();
            var provider = new WebServiceProvider($"http://127.0.0.1:{port}/v1/", 5);
            var changes = new List<bool>();
            provider.ConnectionChanged += (sender, connected) => changes.Add(connected);

            // With nothing listening on the port the response carries code 0 and no network,
            // rather than an exception.
            var response = await provider.SendAsync<EchoResponse>("bulletin/last", HttpMethod.Get);
            Assert.False(response.NetworkIsAvailable);
            Assert.Equal(0, (int)response.Code);
            Assert.False(await provider.CheckReachability());

            using (var server = Listen(port))
            {
                // Any HTTP answer, a 404 included, makes the remote reachable; the handler saw the
                // change to false and then to true.
                var answering = Answer(server, 404, Array.Empty<byte>());
                Assert.True(await provider.CheckReachability());
                await answering;
            }
            Assert.Equal(new[] { false, true }, changes);
        }

        [Fact]
        public async Task ReachabilityPollGoesOnAfterAFailedCheck()
        {
            var remote = new FailingOnceRemote();
            var reachability = new RemoteReachabilityService(remote);

            // The poll must keep running after the first check throws; the loop waits up to 150
            // times 100 ms, about 15 seconds, for a second check.
            reachability.StartReachabilityService();
            for (var i = 0; i < 150 && remote.Checks < 2; i++)
                await Task.Delay(100);
            reachability.StopReachabilityService();

            Assert.Equal(2, remote.Checks);
        }

        [Fact]
        public async Task ErrorAnswerFailsTheDownloadAndWritesNoFile()
        {
            var port = FreePort();
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            var provider = new WebContentProvider();
            using (var server = Listen(port))
            {
                var answering = Answer(server, 404, Encoding.UTF8.GetBytes("not found"));
                // A 404 makes the download throw HttpRequestException and leaves no file at the
                // target path.
                await Assert.ThrowsAsync<HttpRequestException>(() => provider.DownloadFileAsync($"http://127.0.0.1:{port}/files/cv.pdf", path));
                await answering;

                answering = Answer(server, 500, Encoding.UTF8.GetBytes("error"));
                // A 500 answer makes FetchWebString throw as well.
                await Assert.ThrowsAsync<HttpRequestException>(() => provider.FetchWebString($"http://127.0.0.1:{port}/page"));
                await answering;
            }
            Assert.False(File.Exists(path));
        }

        [Fact]
        public async Task DownloadLargerThanTheBufferLimitIsWrittenWhole()
        {
            var port = FreePort();
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".mp4");
            using (var server = Listen(port))
            {
                // The body is 11,000,000 zero bytes; the file written must have exactly that
                // length.
                var answering = Answer(server, 200, new byte[11000000]);
                await new WebContentProvider().DownloadFileAsync($"http://127.0.0.1:{port}/files/video.mp4", path);
                await answering;
            }
            Assert.Equal(11000000, new FileInfo(path).Length);
            File.Delete(path);
        }
    }
}
