/*
 * Sets up the app's data and business layers for a test inside one folder. Start points the host's
 * properties file and the SQLite database into that folder. It then registers the remote, SQLite,
 * properties and XML providers with the cache manager and data access service. Finally it waits
 * until the tables created in the background exist. Calling Start again on the same folder finds
 * the earlier data, which is how tests restart. Listener answers HTTP requests with canned
 * responses on a free loopback port, so a real web provider can run against it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using AndroidHost;
using Eltetec.Common.Business;
using Eltetec.Common.DataAccess;
using Eltetec.Common.DataAccess.Cache;
using Eltetec.Common.DataAccess.Providers;
using Eltetec.Common.DataAccess.Providers.LocalProperties;
using Eltetec.Common.DataAccess.Providers.SQLite;
using Eltetec.Common.DataAccess.Providers.SQLite.CacheService;
using Eltetec.Common.Helpers;
using Eltetec.Recruiter.Business.Models;
using Eltetec.Recruiter.Business.Service;
using Eltetec.Recruiter.DataAccess.SQLite.DataServiceImplementation;
using Eltetec.Recruiter.DataAccess.WebService.DataServiceImplementation;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Tests.Domain
{
    /// <summary>
    /// The domain joined as App.InitServices joins it, its database and properties in one folder:
    /// starting again on the same folder is a restart.
    /// </summary>
    internal static class DomainApp
    {
        /// <summary>
        /// Returns once the tables, which the services create in the background, exist.
        /// </summary>
        public static async Task<SQLiteDataProvider> Start(RemoteDataProvider remote, string folder, Func<SQLiteDataProvider, ICommandCacheService> commandCache = null)
        {
            // Runs before the properties provider is created below, so stored properties go to
            // properties.json in this folder.
            Host.Setup(Path.Combine(folder, "properties.json"));
            var sqlite = new SQLiteDataProvider(Path.Combine(folder, "db.db3"), SQLiteDataProvider.CurrentCacheVersion);
            var xml = new XMLFileProvider();
            // The cache manager gets only the local providers, SQLite and XML; the remote is
            // passed to data access alone.
            var cacheManager = new CacheManager(typeof(ApplicationSQLiteService).Assembly, new List<LocalDataProvider> { sqlite, xml });
            var providers = new List<DataProvider> { remote, sqlite, new LocalPropertiesProvider(new FormsPropertyProxy(new Application())), xml };
            // A test can swap in its own command queue through commandCache, built over the same
            // SQLite provider; without one, a CommandCacheService over that provider is used.
            var dataAccess = DataAccessService.Init(typeof(ApplicationWebService).Assembly, providers, new RemoteReachabilityService(remote),
                cacheManager, commandCache?.Invoke(sqlite) ?? new CommandCacheService(sqlite), true);
            // Proxies taken from BusinessServiceProvider after this call run over the providers
            // built here.
            BusinessServiceProvider.Init(typeof(CurrentUserService).Assembly, dataAccess);
            // Each table is polled until GetTableInfoAsync returns at least one column; if one
            // never appears, WaitFor gives up quietly and the test fails at a later step.
            foreach (var table in new[] { "Application", "Requisite", "Recruiter", "SerializedCommand" })
                await WaitFor(async () => (await sqlite.Connection.GetTableInfoAsync(table)).Count > 0);
            return sqlite;
        }

        public static string NewFolder()
        {
            // A new GUID per call keeps every folder fresh; only a test that reuses the returned
            // path sees earlier data.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "domain-" + Guid.NewGuid())).FullName;
        }

        /// <summary>
        /// Recruiter 12 of client 1, signed in from its stored session and cached as a login caches it.
        /// </summary>
        public static async Task<RecruiterModel> SignIn()
        {
            var recruiter = CurrentUserService.Instance.AutoLogin("tok-12", 12, "Marge Recruiter", 1, "ClientName", true, "Group", "CsmName", "acl", "marge@mail.example", "fr");
            // Caches the signed-in recruiter's entity the way a login caches it.
            await DataAccessService.Instance.CacheManager.CacheData(recruiter.Entity);
            return recruiter;
        }

        /// <summary>
        /// Checks up to 100 times, 100 ms apart, so it waits about ten seconds at most. A condition
        /// already true returns with no delay. It returns whether or not the condition held, so
        /// callers assert afterwards.
        /// </summary>
        public static async Task WaitFor(Func<Task<bool>> condition)
        {
            for (var i = 0; i < 100 && !await condition(); i++)
                await Task.Delay(100);
        }

        public static string FreeUrl()
        {
            // Port 0 lets the operating system pick a free port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // The socket is released at once, so an HttpListener or a request can use the port
            // afterwards.
            listener.Stop();
            // The trailing slash is needed because HttpListener prefixes must end with one.
            return $"http://127.0.0.1:{port}/";
        }
    }

    /// <summary>
    /// Answers each request by its path and query from Routes (status, body), 404 otherwise.
    /// </summary>
    internal sealed class Listener : IDisposable
    {
        private readonly HttpListener _server = new HttpListener();

        /// <summary>
        /// Property initialisers run before the constructor body, so Url is set when it is added as
        /// a prefix.
        /// </summary>
        public string Url { get; } = DomainApp.FreeUrl();
        /// <summary>
        /// Keys must match Request.Url.PathAndQuery exactly, leading slash and query included, e.g.
        /// "/v1/candidate/can_evaluate?id=501".
        /// </summary>
        public Dictionary<string, (int Status, byte[] Body)> Routes { get; } = new Dictionary<string, (int, byte[])>();

        public Listener()
        {
            _server.Prefixes.Add(Url);
            _server.Start();
            // One request is served at a time. Routes is read when each request arrives, so routes
            // added after construction still apply.
            Task.Run(async () =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    // When Dispose closes the server, the pending GetContextAsync throws and the
                    // loop ends.
                    try { context = await _server.GetContextAsync(); }
                    catch { return; }
                    var found = Routes.TryGetValue(context.Request.Url.PathAndQuery, out var answer);
                    // A path with no route gets an empty body and status 404.
                    var body = found ? answer.Body : new byte[0];
                    context.Response.StatusCode = found ? answer.Status : 404;
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
        }

        /// <summary>
        /// Closing the server ends the background loop as above and frees the port, so later
        /// requests to Url fail.
        /// </summary>
        public void Dispose() => _server.Close();
    }
}
