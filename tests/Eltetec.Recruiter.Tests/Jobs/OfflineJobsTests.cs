/*
 * Runs the app through JobApp and checks its offline cache, the SQLite file db.db3 in the device
 * folder, which the tests also read and edit directly. Begin resets the settings singleton, starts
 * the app, logs in, and waits until the cache tables exist. Settings opens the settings page from
 * the menu, and SetMobileData turns downloading on mobile data on or off. Restart sleeps the app,
 * resets the settings singleton and starts it again, and Queued lists the changes the app still
 * has to send to the server, in the order they were made.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using AndroidHost;
using Eltetec.Recruiter.Business.Models;
using Eltetec.Recruiter.Presentation.Components;
using Eltetec.Recruiter.Presentation.Content;
using Eltetec.Recruiter.Presentation.ViewModels;
using RecruitingApi;
using SQLite;
using Xamarin.Forms;
using Xunit;

namespace Eltetec.Recruiter.Tests.Jobs
{
    /// <summary>
    /// Offline jobs: keeping candidates in the cache, the offline settings, browsing and changing
    /// cached candidates without the server, and the refresh of what is cached.
    /// </summary>
    public class OfflineJobsTests
    {
        // The app polls the server's reachability every 10 s.
        private const int ReachabilityPoll = 30;

        [Fact]
        public void ARowDownloadsACandidateWithProgressCancelsAndRemovesIt()
        {
            using var app = new JobApp();
            // Each test needs a fresh process state, which Begin provides.
            var list = Begin(app);
            // Downloads are allowed on mobile data, or this machine's connection would refuse
            // them.
            SetMobileData(app, true);
            var row = Row(app, list, "Lucas Bernard");
            var progress = 0f;
            // progress keeps the highest PercentageCacheCompletion seen; other property changes
            // add 0.
            app.OnMain(() => row.PropertyChanged += (s, e) => progress = Math.Max(progress, e.PropertyName == "PercentageCacheCompletion" ? row.PercentageCacheCompletion : 0));

            // Cancelled while it downloads: not cached.
            app.OnMain(() =>
            {
                // Starting and cancelling in one main-thread call makes the cancel arrive while
                // Caching is still true.
                row.CandidateCacheCommand.Execute(null);
                Assert.True(row.Caching);
                row.CancelCacheCommand.Execute(null);
            });
            // Progress still reaches 1 after the cancel, yet nothing is kept: Cached is false and
            // application 101 has no details in the cache.
            app.WaitFor(() => !row.Caching && progress == 1);
            Assert.False(app.OnMain(() => row.Cached));
            Assert.False(HasDetails(app, 101));

            progress = 0;
            app.OnMain(() => row.CandidateCacheCommand.Execute(null));
            // Once cached, the row no longer offers the download.
            app.WaitFor(() => row.Cached && !row.Caching && !row.CanCache);
            Assert.Equal(1f, progress);
            Assert.True(HasDetails(app, 101));
            // The video answer and the candidate's CV are stored as files in the device folder.
            Assert.True(File.Exists(Path.Combine(app.Device, "video901.mp4")));
            Assert.True(File.Exists(Path.Combine(app.Device, "101_31_cv.pdf")));

            // Removing asks first.
            app.OnMain(() => row.RemoveCacheCommand.Execute(null));
            // Removal waits for the confirmation alert; until it is answered the candidate stays
            // cached.
            app.WaitFor(() => app.Screen.Alert != null);
            Assert.True(app.OnMain(() => row.Cached));
            app.OnMain(() => app.Screen.Answer(true));
            app.WaitFor(() => !row.Cached);
            Assert.False(HasDetails(app, 101));
            Assert.False(File.Exists(Path.Combine(app.Device, "video901.mp4")));
        }

        [Fact]
        public void GroupDownloadCachesTheNextCandidatesOnlyWhereMobileDataIsAllowed()
        {
            using var app = new JobApp();
            var list = Begin(app);
            // The menu's single option item is the group download.
            var option = app.OnMain(() => Descendants<MenuOptionItemView>(Screen.TopPage()).Single());

            // This machine's wired connection is no Wi-Fi.
            SetMobileData(app, false);
            // Without mobile data allowed, both the group download and a row's download are
            // refused with the same alert.
            app.OnMain(() => option.Command.Execute(option.CommandParameter));
            WaitForAlert(app, "applications_list.downloadforbidden_error.title");
            app.OnMain(() => app.Screen.Answer(true));
            app.OnMain(() => list.Candidates[0].CandidateCacheCommand.Execute(null));
            WaitForAlert(app, "applications_list.downloadforbidden_error.title");
            app.OnMain(() => app.Screen.Answer(true));
            Assert.True(app.OnMain(() => list.Candidates.All(c => !c.Caching && !c.Cached)));

            SetMobileData(app, true);
            app.OnMain(() => option.Command.Execute(option.CommandParameter));
            // With permission, every row starts caching at once or is already cached.
            Assert.True(app.OnMain(() => list.Candidates.All(c => c.Caching || c.Cached)));
            // Nathan Girard's video is missing on the server: his download stops unfinished.
            app.WaitFor(() => list.Candidates.All(c => (c.Cached || c.FullName == "Nathan Girard") && !c.Caching), 60);
            // All but the one with the missing video: 10 - 1 = 9.
            Assert.Equal(9, app.OnMain(() => list.Candidates.Count(c => c.Cached)));
            Assert.Null(app.Screen.Alert);
        }

        [Fact]
        public void SettingsAreKeptOverARestartAndAnExpiredCandidateLeavesTheCache()
        {
            using var app = new JobApp();
            var list = Begin(app);
            var settings = SetMobileData(app, true);
            // Cached candidates are kept for one day.
            app.OnMain(() => settings.SelectedStorageTime = settings.StorageTimesAvailable.First(t => t.Days == 1));
            app.OnMain(() => settings.Navigation.PopAsync());
            var row = Cache(app, list, "Lucas Bernard");

            // Cached two days ago, kept for one.
            using (var db = new SQLiteConnection(Path.Combine(app.Device, "db.db3"), storeDateTimeAsTicks: false))
                db.Execute("update Application set CachedDate = ? where Id = ?", DateTime.Now.AddDays(-2), 101);

            // On start, the app drops a candidate cached longer ago than the storage time: 2 days
            // against 1.
            list = Restart(app);
            row = Row(app, list, "Lucas Bernard");
            app.WaitFor(() => !row.Cached && !HasDetails(app, 101));
            settings = Settings(app);
            Assert.Equal(1, app.OnMain(() => settings.SelectedStorageTime.Days));
            Assert.True(app.OnMain(() => settings.DownloadOnDataEnabled));
            // Both settings are stored in the app's properties and read back after the restart.
            Assert.Equal(1, app.OnMain(() => (int)app.Host.App.Properties["ApplicationCacheDuration"]));
            Assert.True(app.OnMain(() => (bool)app.Host.App.Properties["AuthorizeCacheWithMobileData"]));
        }

        [Fact]
        public void WithoutTheServerACachedCandidateOpensWithAllItsAnswers()
        {
            using var app = new JobApp();
            var list = Begin(app);
            var settings = SetMobileData(app, true);
            app.OnMain(() => settings.Navigation.PopAsync());
            var cached = Cache(app, list, "Inès Lambert");

            app.Server.Stop();
            // Reachability is polled, so going offline is noticed only after a while.
            app.WaitFor(() => !list.IsNetworkReachable && list.IsHeaderVisible, ReachabilityPoll);
            Assert.Contains("Offline", app.OnMain(() => app.Screen.Render()));

            // The cached candidate's details load without the server.
            var details = Open(app, list, cached);
            // Inès answered two of the campaign's six questions: all six show, the other four
            // (text, date, choices, video) with "No answer" as online.
            Assert.Equal(6, app.OnMain(() => details.Answers.Count));
            Assert.Equal(4, Regex.Matches(app.Render(), "\"No answer\"").Count);
            Assert.Single(app.OnMain(() => Descendants<VideoAnswerView>(Screen.TopPage())));
            app.OnMain(() => details.Navigation.PopAsync());

            // An uncached candidate cannot load offline, so Open does not wait for its panels and
            // the loading error alert shows.
            Open(app, list, Row(app, list, "Léa Roux"), false);
            WaitForAlert(app, "applications_details.loading_error.title");
        }

        [Fact]
        public void ChangesMadeOfflineReachTheServerInOrderAfterARestart()
        {
            using var app = new JobApp();
            var list = Begin(app);
            SetMobileData(app, true);
            var row = Cache(app, list, "Lucas Bernard");
            app.Server.Stop();
            // Every change below is then queued instead of sent.
            app.WaitFor(() => !list.IsNetworkReachable, ReachabilityPoll);

            // Each change shows at once, one after the other as a person makes them. (Alice's
            // opinion on Lucas was up and her Motivation stars 4.)
            var details = Open(app, list, Row(app, list, "Lucas Bernard"));
            var comments = details.CommentPanelViewModel;
            // The first criterion is the one whose stars are changed.
            var motivation = app.OnMain(() => details.EvaluationPanelViewModel.CurrentRecruiterEvaluating.Evaluations[0]);
            app.OnMain(() =>
            {
                comments.NewCommentContent = "Seen offline";
                comments.AddNewCommentCommand.Execute(null);
                Assert.Contains(comments.Comments, c => c.Content == "Seen offline");
            });
            // Waiting for each command to be queued before the next change keeps the queue in the
            // order of the changes.
            app.WaitFor(() => Queued(app).Length == 1);
            app.OnMain(() =>
            {
                // The parameter "-1" turns the opinion down.
                comments.UpdateOpinionCommand.Execute("-1");
                Assert.True(comments.CurrentOpinionDown);
            });
            app.WaitFor(() => Queued(app).Length == 2);
            app.OnMain(() =>
            {
                motivation.UpdateEvaluationCommand.Execute(1);
                Assert.Equal(2, motivation.Value);
            });
            app.WaitFor(() => Queued(app).Length == 3);
            app.OnMain(() =>
            {
                details.FolderPanelViewModel.ShortlistCommand.Execute(null);
                Assert.Equal(Entities.ApplicationEntity.ApplicationFolder.Shortlist, details.Application.Folder);
            });
            app.WaitFor(() => Queued(app).Length == 4);
            // Queued leaves out UpdateSettings and NotifyOpened, so only the four changes show, in
            // order of Id.
            Assert.Equal(new[] { "AddComment", "AddOpinion", "AddEvaluation", "UpdateFolder" }, Queued(app));
            lock (app.Server.State)
                Assert.DoesNotContain(app.Server.State.Comments, c => c.Content == "Seen offline");

            // Restarted while the server is still down, the queue survives in the cache and is
            // sent once the server starts.
            Restart(app);
            app.Server.Start();
            var state = app.Server.State;
            // The folder change was queued last, so when it arrives the earlier ones have been
            // sent.
            Assert.True(System.Threading.SpinWait.SpinUntil(() => { lock (state) return state.Applications.Single(a => a.Id == 101).Folder == "shortlisted"; }, TimeSpan.FromSeconds(ReachabilityPoll)));
            lock (state)
            {
                Assert.Contains(state.Comments, c => c.ApplicationId == 101 && c.Content == "Seen offline");
                Assert.Contains(state.Opinions, o => o.ApplicationId == 101 && o.RecruiterId == 12 && o.Value == "down");
                Assert.Contains(state.Evaluations, e => e.CandidateId == 501 && e.RecruiterId == 12 && e.CriterionId == 7 && e.Value == 2);
            }
            // The queue is empty once everything is sent.
            app.WaitFor(() => Queued(app).Length == 0);
        }

        [Fact]
        public void AServerChangeToACachedCandidateReachesTheCacheOnTheNextUpdatePoll()
        {
            using var app = new JobApp();
            var list = Begin(app);
            SetMobileData(app, true);
            var row = Cache(app, list, "Lucas Bernard");

            var state = app.Server.State;
            lock (state)
            {
                var lucas = state.Applications.Single(a => a.Id == 101);
                state.Comments.Add(new Comment { Id = state.NewCommentId(), ApplicationId = 101, RecruiterId = 12, Content = "Changed on the server", Date = State.Now });
                lucas.Folder = "archived";
                // Touch marks the application as changed, so the next update poll returns it.
                state.Touch(lucas);
            }

            // The update poll runs 10 s after the list opens, then every minute.
            app.WaitFor(() => CachedCount(app, "select count(*) from Comment where ApplicationId = 101 and Content = 'Changed on the server'") == 1, 80);
            // The server's "archived" folder is stored in the cache as "Archive".
            Assert.Equal(1, CachedCount(app, "select count(*) from Application where Id = 101 and Folder = 'Archive'"));
            // Still kept offline, with its own video.
            Assert.Equal(1, CachedCount(app, "select count(*) from Answer where Id = 901 and ApplicationId = 101 and Content = 'video901.mp4'"));
            Assert.True(app.OnMain(() => row.Cached));
        }

        /// <summary>
        /// Logs in on a new device once the app has set its cache up (on a new device, the cache's
        /// tables are made in the background as the app starts).
        /// </summary>
        private static CandidateListViewModel Begin(JobApp app)
        {
            // Reset before starting, so the settings are read again.
            NewProcess();
            app.Start();
            var list = app.Login();
            // Both tables must exist before anything is downloaded into the cache.
            app.WaitFor(() => CachedCount(app, "select count(*) from sqlite_master where name in ('Application', 'Requisite')") == 2);
            return list;
        }

        /// <summary>
        /// The app's settings are read once a process (SettingsModel.Current): a new start here is
        /// a new process.
        /// </summary>
        private static void NewProcess() => typeof(SettingsModel).GetProperty(nameof(SettingsModel.Current)).SetValue(null, null);

        /// <summary>
        /// The row's download button, then the row once it shows the candidate cached.
        /// </summary>
        private static CandidateItemListViewModel Cache(JobApp app, CandidateListViewModel list, string name)
        {
            var row = Row(app, list, name);
            app.OnMain(() => row.CandidateCacheCommand.Execute(null));
            app.WaitFor(() => row.Cached);
            return row;
        }

        private static CandidateItemListViewModel Row(JobApp app, CandidateListViewModel list, string name)
        {
            CandidateItemListViewModel row = null;
            // The row is waited for, since the list may still be loading.
            app.WaitFor(() => (row = list.Candidates.FirstOrDefault(c => c.FullName == name)) != null);
            return row;
        }

        /// <summary>
        /// The app sent to the background and started again on its device: the recruiter is still
        /// logged in, the candidate list shows.
        /// </summary>
        private static CandidateListViewModel Restart(JobApp app)
        {
            // Sleeping first lets the app save its state as it would when sent to the background.
            app.OnMain(() => app.Host.App.SendSleep());
            NewProcess();
            app.Start();
            CandidateListViewModel list = null;
            // Waits until the candidate page shows a list with at least one row.
            app.WaitFor(() => (list = (Screen.TopPage() as Presentation.Pages.CandidateMasterPage)?.Master?.BindingContext as CandidateListViewModel)?.Candidates.Count > 0);
            return list;
        }

        private static CandidateDetailsViewModel Open(JobApp app, CandidateListViewModel list, CandidateItemListViewModel row, bool loads = true)
        {
            // Kept so that the old details are not taken for the new ones.
            var before = app.OnMain(() => list.Details);
            app.OnMain(() => row.CandidateSelectionCommand.Execute(null));
            CandidateDetailsViewModel details = null;
            // When loads is true, also waits for the evaluation and comment panels to be filled.
            app.WaitFor(() => (details = list.Details) != null && details != before && (!loads || details.EvaluationPanelViewModel.CurrentRecruiterEvaluating != null && details.CommentPanelViewModel.Comments != null));
            return details;
        }

        /// <summary>
        /// The settings page from the menu, with "download on mobile data" set.
        /// </summary>
        private static SettingsViewModel SetMobileData(JobApp app, bool allowed)
        {
            var settings = Settings(app);
            app.OnMain(() => settings.DownloadOnDataEnabled = allowed);
            return settings;
        }

        private static SettingsViewModel Settings(JobApp app)
        {
            app.OnMain(() =>
            {
#pragma warning disable CS0618 // the app's pages are MasterDetailPages
                // The menu belongs to the last MasterDetailPage on the navigation stack.
                var menu = (MenuViewModel)Xamarin.Forms.Application.Current.MainPage.Navigation.NavigationStack.OfType<MasterDetailPage>().Last().Master.BindingContext;
#pragma warning restore CS0618
                menu.ShowSettingsCommand.Execute(null);
            });
            SettingsViewModel settings = null;
            app.WaitFor(() => (settings = Screen.TopPage()?.BindingContext as SettingsViewModel) != null);
            return settings;
        }

        private static void WaitForAlert(JobApp app, string titleKey)
        {
            // The alert title is compared in its localized form.
            var title = app.OnMain(() => Presentation.App.Current.LocalizationManager.Localize(titleKey));
            // SpinUntil's result is ignored; the Assert below fails if the title never appeared.
            System.Threading.SpinWait.SpinUntil(() => app.OnMain(() => app.Screen.Alert?.Title) == title, TimeSpan.FromSeconds(20));
            Assert.Equal(title, app.OnMain(() => app.Screen.Alert?.Title));
        }

        /// <summary>
        /// Searches logical children depth first and does not look inside an element that already
        /// matches.
        /// </summary>
        private static T[] Descendants<T>(Element element) => element is T found ? new[] { found }
            : ((IElementController)element).LogicalChildren.SelectMany(Descendants<T>).ToArray();

        /// <summary>
        /// HasDetails = 1 marks an application whose details are in the cache.
        /// </summary>
        private static bool HasDetails(JobApp app, int id) => CachedCount(app, "select count(*) from Application where HasDetails = 1 and Id = " + id) == 1;

        private static int CachedCount(JobApp app, string sql)
        {
            // A new connection for each query, closed at once, next to the app's own.
            using var db = new SQLiteConnection(Path.Combine(app.Device, "db.db3"));
            return db.ExecuteScalar<int>(sql);
        }

        private static string[] Queued(JobApp app)
        {
            using var db = new SQLiteConnection(Path.Combine(app.Device, "db.db3"));
            // Ordered by Id, which is the order the commands were queued in.
            return db.QueryScalars<string>("select Command from SerializedCommand where Command not in ('UpdateSettings', 'NotifyOpened') order by Id").ToArray();
        }
    }
}
