/*
 * Drives the whole app as a user would, through a JobApp harness. The harness starts the app
 * against a test server, renders the current screen as numbered text lines, and lets the test tap,
 * type and answer alerts on the main thread. Each test builds its own JobApp, starts it, and then
 * alternates actions with WaitFor polls, because requests and page pushes finish asynchronously.
 * The server's State object is locked whenever a test reads or changes it. The private helpers at
 * the end map on-screen text to element numbers and check each alert against either the shipped
 * translations or the server's.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using AndroidHost;
using Eltetec.Common.Helpers.Abstractions;
using Eltetec.Recruiter.Business.Service;
using Eltetec.Recruiter.Helpers;
using Eltetec.Recruiter.Presentation;
using Eltetec.Recruiter.Presentation.Pages;
using Eltetec.Recruiter.Presentation.ViewModels;
using Newtonsoft.Json;
using Uniforms.Amplitude;
using Xamarin.Forms;
using Xunit;

namespace Eltetec.Recruiter.Tests.Jobs
{
    /// <summary>
    /// The account jobs: login, automatic login, forgotten password, remote configuration,
    /// translations, switching account, logout, analytics.
    /// </summary>
    public class AccountJobsTests
    {
        [Fact]
        public void WrongPasswordBlockedAccountAndServerDownShowTheirLoginAlerts()
        {
            // `using var` disposes the app and its test server when the test ends, even after a
            // failed assertion.
            using var app = new JobApp();
            app.Start();

            // The first attempt uses a wrong password and the second an account the server reports
            // as blocked. Each must raise its own alert, which is dismissed before the next
            // attempt.
            LogInOnScreen(app, "alice@client.example", "wrong");
            AnswerAlert(app, "login.login_error.badlogin_error.", "content");
            LogInOnScreen(app, "carla@client.example", "carla-pass");
            AnswerAlert(app, "login.login_error.blocked_error.", "content");

            // The server down, as the app has noticed it.
            app.Server.Stop();
            // The app only learns of the outage through its reachability checks, so this wait gets
            // the larger limit of 30.
            app.WaitFor(() => !DependencyService.Get<INetworkReachability>().IsReachable, 30);
            LogInOnScreen(app, "alice@client.example", "alice-pass");
            AnswerAlert(app, "login.login_error.network_error.", "content");

            Assert.IsType<LoginPage>(app.OnMain(() => Screen.TopPage()));
            // After the three failures the login page is still on top and no recruiter is signed
            // in.
            Assert.Null(CurrentUserService.Instance.CurrentUser?.CurrentRecruiter);
        }

        [Fact]
        public void RestartLogsInWithTheStoredTokenUntilLogout()
        {
            using var app = new JobApp();
            app.Start();
            app.Login();
            // The token issued by this login is kept, to compare with the one in use after the
            // restart.
            var token = CurrentUserService.Instance.CurrentUser.CurrentRecruiter.Token;

            // A second start with the stored token logs in without the login page. The wait ends
            // only once the candidate list behind the menu holds candidates.
            app.Start();
            app.WaitFor(() => (Screen.TopPage() as CandidateMasterPage)?.Master?.BindingContext is CandidateListViewModel list && list.Candidates.Count > 0);
            Assert.Equal(token, CurrentUserService.Instance.CurrentUser.CurrentRecruiter.Token);

            OpenMenu(app);
            // Act finds the numbered menu line that shows this text and taps that element.
            Act(app, "(Log out)", app.Screen.Tap);
            app.WaitFor(() => Screen.TopPage() is LoginPage);
            app.Start();
            // Logout removed the stored token, so the next start stays on the login page.
            app.LoginPage();
            Assert.IsType<LoginPage>(app.OnMain(() => Screen.TopPage()));
            Assert.False(app.OnMain(() => LocalStorageService.Instance.KeyExists("RecruiterToken")));
        }

        [Fact]
        public void ForgotPasswordOpensTheRecoveryUrl()
        {
            using var app = new JobApp();
            app.Start();
            Uri opened = null;
            app.Host.Platform.UriOpened += uri => opened = uri;
            app.LoginPage();
            // The tap is only meaningful once the remote configuration has been fetched, so the
            // test waits for the recovery URL first.
            app.WaitFor(() => App.Current.ConfigManager.RemoteConfig.PasswordRecoveryUrl != null);

            Act(app, "(Forgot your password?)", app.Screen.Tap);

            // The opened address must be exactly the server's configured recovery URL.
            Assert.Equal(new Uri(app.Server.State.Config.PasswordRecoveryUrl), opened);
        }

        [Fact]
        public void MaintenanceAlertComesBackUntilOffThenUpdateOpensTheStore()
        {
            using var app = new JobApp();
            // Maintenance is switched on before the start, so the very first configuration check
            // sees it.
            lock (app.Server.State)
                app.Server.State.Config.Maintenance = true;
            app.Start();
            Uri opened = null;
            app.Host.Platform.UriOpened += uri => opened = uri;

            AnswerAlert(app, "blocked_error.", "label");
            // Answering the maintenance alert does not end it: the same alert comes back while
            // maintenance is on.
            app.WaitFor(() => app.Screen.Alert != null);
            lock (app.Server.State)
            {
                app.Server.State.Config.Maintenance = false;
                // A minimum version far above the app's own turns a later check into an update
                // alert. The maintenance alert still showing is answered first.
                app.Server.State.Config.MinVersion = "99.0.0";
            }
            AnswerAlert(app, "blocked_error.", "label");
            AnswerAlert(app, "update_error.", "label");

            app.WaitFor(() => opened != null);
            // Answering the update alert opens the configured store URL, and the app no longer
            // considers itself under maintenance.
            Assert.Equal(new Uri(app.Server.State.Config.StoreUrl), opened);
            Assert.False(App.Current.ConfigManager.RemoteConfig.IsUnderMaintenance);
        }

        [Fact]
        public void LoginPageShowsShippedThenServerTextsAndTheRecruitersAfterLogin()
        {
            using var app = new JobApp();
            var server = app.Server.State.Translations["en-GB"]["login.title"];
            // Precondition: the server's title differs from the shipped one, or the test could not
            // tell the two sources apart.
            Assert.NotEqual(Shipped["login.title"], server);

            // The server holds its answers while its state is locked.
            lock (app.Server.State)
            {
                app.Start();
                app.LoginPage();
                // The render shows texts in quotes, so the quoted shipped title proves the
                // server's text has not been applied yet.
                Assert.Contains("\"" + Shipped["login.title"] + "\"", app.Render());
            }
            // Waits until the remote load has finished and the title resolves to the server's
            // text, so the next start renders it at once.
            app.WaitFor(() => App.Current.LocalizationManager.LoadingRemoteTranslation?.IsCompleted == true && App.Current.LocalizationManager.Localize("login.title") == server);
            app.Start();
            app.LoginPage();
            Assert.Contains("\"" + server + "\"", app.Render());

            lock (app.Server.State)
                app.Server.State.RecruiterTranslations[12] = new Dictionary<string, Dictionary<string, string>> { ["en-GB"] = new Dictionary<string, string> { ["menu.candidateslist_item"] = "Applicants" } };
            app.Login();
            OpenMenu(app);
            // After login the menu shows the recruiter-specific text rather than the general one.
            Assert.Contains("(Applicants)", app.Render());

            // The automatic login of the next start: the start's general texts answer too, and
            // must not replace the recruiter's.
            app.Start();
            OpenMenu(app);
            app.WaitFor(() => App.Current.LocalizationManager.LoadingRemoteTranslation?.IsCompleted == true);
            Assert.Contains("(Applicants)", app.Render());
            Assert.Equal("Applicants", App.Current.LocalizationManager.Localize("menu.candidateslist_item"));
        }

        [Fact]
        public void SwitchAccountFollowsInListMenuAndSearchAndNeedsTheNetwork()
        {
            using var app = new JobApp();
            app.Start();
            var list = app.Login();
            // The menu's view model is the binding context of the master page, the same object the
            // menu renders.
            var menu = app.OnMain(() => MasterDetail().Master.BindingContext as MenuViewModel);
            // Both clients of the account and the bulletin flag must be loaded before the switch.
            app.WaitFor(() => menu.ClientList.Count == 2 && menu.BulletinExists);

            OpenMenu(app);
            // Tapping a client's line in the menu switches to that client's recruiter account.
            Act(app, "Marché Central", app.Screen.Tap);

            int expected;
            lock (app.Server.State)
                expected = app.Server.State.Applications.Count(a => app.Server.State.ClientOf(a) == 2);
            // The switch is complete once the recruiter id is 13 and the list holds exactly that
            // client's applications.
            app.WaitFor(() => CurrentUserService.Instance.CurrentUser.CurrentRecruiter.Id == 13 && list.Candidates.Count == expected);
            Assert.Contains("Paul Mercier", app.OnMain(() => list.Candidates.Select(c => c.FullName).ToArray()));
            Assert.Equal(13, menu.Recruiter.Id);
            // The search view model follows the new account as well as the menu and the list.
            Assert.Equal(13, list.SearchViewModel.Recruiter.Id);
            // The menu's bulletin button follows the new account, which has no bulletin loaded.
            Assert.False(app.OnMain(() => MasterDetail().Master.Descendants().OfType<View>().Single(v => v.AutomationId == "BulletinButton").IsVisible));

            app.Server.Stop();
            app.WaitFor(() => !DependencyService.Get<INetworkReachability>().IsReachable, 30);
            OpenMenu(app);
            Act(app, "Atelier Lumière", app.Screen.Tap);
            // With the server unreachable, the switch attempt shows the network alert and the
            // account stays the same.
            AnswerAlert(app, "menu.switchaccount_networkerror.", "content");
            Assert.Equal(13, CurrentUserService.Instance.CurrentUser.CurrentRecruiter.Id);
        }

        [Fact]
        public void LogoutAndA401ReturnToTheLoginPage()
        {
            using var app = new JobApp();
            app.Start();
            app.Login();
            var token = CurrentUserService.Instance.CurrentUser.CurrentRecruiter.Token;

            OpenMenu(app);
            Act(app, "(Log out)", app.Screen.Tap);
            app.WaitFor(() => Screen.TopPage() is LoginPage);
            // The server drops the token only when the logout request arrives, so the test waits
            // for that before checking the session.
            app.WaitFor(() => { lock (app.Server.State) return !app.Server.State.Tokens.ContainsKey(token); });
            // The app ends the session once the server has answered the logout.
            app.WaitFor(() => CurrentUserService.Instance.CurrentUser == null);

            var list = app.Login();
            // The refresh command can only run once the list has finished loading, so the test
            // waits for it.
            app.WaitFor(() => list.RefreshCandidatesCommand.CanExecute(null));
            lock (app.Server.State)
                app.Server.State.Tokens.Clear();
            // "list:" picks the list's numbered line, and Refresh performs the screen's refresh on
            // that element.
            Act(app, "list:", app.Screen.Refresh);
            app.WaitFor(() => Screen.TopPage() is LoginPage);
            Assert.Null(CurrentUserService.Instance.CurrentUser);
            Assert.False(app.OnMain(() => LocalStorageService.Instance.KeyExists("RecruiterToken")));
        }

        [Fact]
        public void LoginAndLogoutEventsReachAmplitudeWithTheUser()
        {
            using var app = new JobApp();
            int before;
            // The analytics instance is shared by all tests, so only the events logged after this
            // count are examined.
            lock (Amplitude.Instance.Events)
                before = Amplitude.Instance.Events.Count;
            app.Start();
            // Logging in sets the crash-report tag: with crash reports disabled it must not fail.
            app.Login();
            // Crash reporting stays disabled here, yet the login above still ran without failing.
            Assert.False(Sentry.SentrySdk.IsEnabled);
            OpenMenu(app);
            Act(app, "(Log out)", app.Screen.Tap);
            app.WaitFor(() => Screen.TopPage() is LoginPage);

            Amplitude.LoggedEvent[] events;
            lock (Amplitude.Instance.Events)
                events = Amplitude.Instance.Events.Skip(before).ToArray();
            Assert.Contains(events, e => e.Name == "LoginSuccess" && e.UserId == "12");
            // The logout event carries the user id and marks the logout as manual.
            Assert.Contains(events, e => e.Name == "Logout" && e.UserId == "12" && e.Properties["manually"] == "yes");
            Assert.Equal("12", Amplitude.Instance.UserProperties["RecruiterId"]);
            // The user properties come from the signed-in account: its recruiter id and the name
            // of the server's client 1.
            Assert.Equal(app.Server.State.FindClient(1).Name, Amplitude.Instance.UserProperties["ClientName"]);
        }

#pragma warning disable CS0618 // the app's pages are MasterDetailPages
        /// <summary>
        /// The last MasterDetailPage in the navigation stack, which is the one on top.
        /// </summary>
        private static MasterDetailPage MasterDetail() => Application.Current.MainPage.Navigation.NavigationStack.OfType<MasterDetailPage>().Last();
#pragma warning restore CS0618

        /// <summary>
        /// Types the email and password into the login page and taps its button, once it accepts a login.
        /// </summary>
        private static void LogInOnScreen(JobApp app, string email, string password)
        {
            // LoginPage waits until the page accepts a login, and Render then numbers the current
            // elements.
            app.LoginPage();
            app.Render();
            app.OnMain(() =>
            {
                // Elements 1, 2 and 3 are the email field, the password field and the button, in
                // render order.
                app.Screen.Type(1, email);
                app.Screen.Type(2, password);
                app.Screen.Tap(3);
            });
        }

        /// <summary>
        /// The menu opens with the candidate list's first tap element.
        /// </summary>
        private static void OpenMenu(JobApp app)
        {
            app.WaitFor(() => Screen.TopPage() is CandidateMasterPage);
            app.Render();
            // On the candidate page, element 1 is the tap element that opens the menu.
            app.OnMain(() => app.Screen.Tap(1));
        }

        /// <summary>
        /// Acts on the numbered element of the screen whose line shows the text.
        /// </summary>
        private static void Act(JobApp app, string text, Action<int> action)
        {
            // An element line is optional spaces, a number, a dot and a space. For example, "  3.
            // (Log out)" yields 3 after trimming and splitting at the first dot. First throws if
            // no such line shows the text.
            var line = app.Render().Split('\n').First(l => Regex.IsMatch(l, @"^\s*\d+\. ") && l.Contains(text));
            app.OnMain(() => action(int.Parse(line.Trim().Split('.')[0])));
        }

        /// <summary>
        /// Loaded once from the test assembly's embedded en-GB.json and shared by all tests.
        /// </summary>
        private static readonly Dictionary<string, string> Shipped = JsonConvert.DeserializeObject<Dictionary<string, string>>(
            new StreamReader(typeof(AccountJobsTests).Assembly.GetManifestResourceStream("Eltetec.Recruiter.Tests.Resources.Localization.en-GB.json")).ReadToEnd());

        /// <summary>
        /// Waits for the alert, checks its title, text and button against the shipped or the
        /// server's translations (whichever the app had when it showed it), then dismisses it.
        /// </summary>
        private static void AnswerAlert(JobApp app, string prefix, string text)
        {
            app.WaitFor(() => app.Screen.Alert != null);
            // The alert's texts are read on the main thread, which owns the screen.
            var shown = app.OnMain(() => new[] { app.Screen.Alert.Title, app.Screen.Alert.Message, app.Screen.Alert.Cancel });
            Assert.All(shown, Assert.NotEmpty);
            // Example: the prefix "update_error." with the text "label" gives the keys
            // update_error.title, update_error.label and update_error.button.
            var keys = new[] { "title", text, "button" }.Select(key => prefix + key);
            // Each translation set is joined with bars exactly like the shown texts. The alert
            // therefore matches only if all three texts come from the same set, and a mix of the
            // two fails.
            Assert.Contains(string.Join("|", shown), new[] { Shipped, app.Server.State.Translations["en-GB"] }.Select(texts => string.Join("|", keys.Select(key => texts[key]))));
            // Answering true presses the alert's button and dismisses it.
            app.OnMain(() => app.Screen.Answer(true));
        }
    }
}
