/*
 * Checks that a LocalizationManager, built on the same data-access and business-service wiring as
 * the app, first serves local texts and then those fetched from a test recruiting server. Each
 * test instance gets a fresh temporary properties file, its own application folder set through
 * XDG_CONFIG_HOME, and its own server. Dispose restores the variable and removes all three. In
 * each test LoadLocal comes first, then a fetch. Calling Start again stands for an app restart,
 * which must read what the earlier fetch cached.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using AndroidHost;
using Eltetec.Common.Business;
using Eltetec.Common.Business.Localization;
using Eltetec.Common.DataAccess;
using Eltetec.Common.DataAccess.Cache;
using Eltetec.Common.DataAccess.Providers;
using Eltetec.Common.DataAccess.Providers.WebService;
using Eltetec.Recruiter.Business.Service;
using Eltetec.Recruiter.DataAccess.WebService.DataServiceImplementation;
using RecruitingHost = RecruitingApi.RecruitingHost;
using RecruitingServer = RecruitingApi.RecruitingServer;
using Xamarin.Forms;
using Xunit;

namespace Eltetec.Recruiter.Tests.L10n
{
    /// <summary>
    /// Translations as App loads them, against the stand-in server: the local one (cache, else the
    /// shipped file, embedded here as in the app), then the server's, cached for the next start.
    /// </summary>
    public class LocalizationTests : IDisposable
    {
        private class ResourceApp : Application
        {
        }

        /// <summary>
        /// One culture serves as both the requested and the fallback culture in most tests.
        /// </summary>
        private static readonly CultureInfo EnGb = new CultureInfo("en-GB");
        /// <summary>
        /// GetTempFileName creates an empty file on disk, so Dispose deletes it.
        /// </summary>
        private readonly string _properties = Path.GetTempFileName();
        private readonly string _applicationFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        /// <summary>
        /// Saved so Dispose can put it back. When the variable was unset this is null, and setting
        /// null removes the variable again.
        /// </summary>
        private readonly string _previousApplicationFolder = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts and disposes its own
        /// server.
        /// </summary>
        private readonly RecruitingHost _server = RecruitingServer.Start();

        public LocalizationTests()
        {
            Host.Setup(_properties);
            Application.Current = new ResourceApp();
            // The cache goes to the application folder (ApplicationData), here a fresh one; it
            // must exist, or the folder is given as "".
            Directory.CreateDirectory(_applicationFolder);
            // Set only after the folder exists, so the cache always points at this fresh folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _applicationFolder);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _previousApplicationFolder);
            _server.Dispose();
            File.Delete(_properties);
            // The recursive delete also removes cache files that fetches wrote into the folder.
            Directory.Delete(_applicationFolder, true);
        }

        /// <summary>
        /// The providers and assemblies of App.InitServices, and a new manager as at a start.
        /// </summary>
        private LocalizationManager Start()
        {
            var api = new WebServiceProvider(_server.BaseUrl, 5);
            var xmlProvider = new XMLFileProvider();
            // The same XMLFileProvider instance goes to the cache manager and to the dispatcher's
            // provider list.
            var cacheManager = new CacheManager(typeof(ApplicationWebService).Assembly, new List<LocalDataProvider> { xmlProvider });
            var dispatcher = DataAccessService.Init(typeof(ApplicationWebService).Assembly,
                new List<DataProvider> { api, new LocalizationWebProvider(_server.TranslationUrl), xmlProvider },
                new RemoteReachabilityService(api), cacheManager, null, true);
            // Start re-runs both Init calls each time, so a second call in one test rebuilds the
            // wiring with new providers.
            BusinessServiceProvider.Init(typeof(CurrentUserService).Assembly, dispatcher);
            return new LocalizationManager();
        }

        [Fact]
        public async Task ShippedTextsComeFirstThenTheFetchedOnesWhichARestartFindsWithTheServerDown()
        {
            var manager = Start();
            await manager.LoadLocal(EnGb, EnGb);
            Assert.Equal("Recruiter", manager.Localize("login.title"));
            // The arguments 2 and 5 fill the two placeholders of the shipped format text.
            Assert.Equal("Question 2 of 5", manager.Localize("applications_details.questionnumber_label", 2, 5));

            await manager.FetchRemoteAsync(EnGb, true);
            // After the fetch, the server's text replaces the shipped "Recruiter".
            Assert.Equal("Log in", manager.Localize("login.title"));

            // With the server stopped, a restart can only get "Log in" from the cache written by
            // the fetch above.
            _server.Stop();
            var restarted = Start();
            await restarted.LoadLocal(EnGb, EnGb);
            Assert.Equal("Log in", restarted.Localize("login.title"));
        }

        [Fact]
        public async Task KeyWithHashForItsDotsIsTranslated()
        {
            var manager = Start();
            await manager.LoadLocal(EnGb, EnGb);
            // Writing '#' in place of '.' resolves to the same entry as "login.title".
            Assert.Equal("Recruiter", manager.Localize("login#title"));
        }

        [Fact]
        public async Task UnknownCultureFallsBackToEnGbWhichAFetchWithoutAnswerKeeps()
        {
            var manager = Start();
            var german = new CultureInfo("de-DE");
            // de-DE has no local texts, so loading falls back to en-GB.
            await manager.LoadLocal(german, EnGb);
            Assert.Equal("Recruiter", manager.Localize("login.title"));

            // The fetch for de-DE gets no answer, and the en-GB texts already loaded stay in
            // place.
            await manager.FetchRemoteAsync(german, true);
            Assert.Equal("Recruiter", manager.Localize("login.title"));

            // After login: the recruiter's own texts over the culture's.
            await manager.FetchRemoteFromArgAsync(EnGb, "recruiter_id=13");
            Assert.Equal("Applicants", manager.Localize("menu.candidateslist_item"));
        }
    }
}
