/*
 * Drives the recruiter app end to end through JobApp, which hosts the Xamarin.Forms app against a
 * local server whose State the tests change while holding its lock. Each test starts the app, logs
 * in through LogIn (which also closes the first bulletin), and then acts as a person would:
 * TapText taps a numbered line of the printed screen, Tap fires gesture recognizers, and
 * controller interfaces send refreshes and clicks, all on the main thread through app.OnMain.
 * Results arrive asynchronously, so See keeps rendering the screen until a condition holds.
 * OffMain hooks change events to catch notifications raised off the main thread.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using AndroidHost;
using Eltetec.Common.Presentation.Components;
using Eltetec.Recruiter.Business.Service;
using Eltetec.Recruiter.Presentation.Content;
using Eltetec.Recruiter.Presentation.Pages;
using Eltetec.Recruiter.Presentation.ViewModels;
using Eltetec.Recruiter.Presentation.ViewModels.Answer;
using State = RecruitingApi.State;
using Xamarin.Forms;
using Xunit;

namespace Eltetec.Recruiter.Tests.Jobs
{
    /// <summary>
    /// Browsing: the candidate list, new candidates, search, details, app links, bulletin and video,
    /// each done as a person would on the seeded data.
    /// </summary>
    public class BrowsingJobsTests
    {
        [Fact]
        public void TheListPagesRefreshesAndFiltersUnreadCandidates()
        {
            using var app = new JobApp();
            // LogInWithExtras puts 45 read applications next to the 10 seeded ones, 55 in all, so
            // the first page of 50 leaves 5 for the next page.
            var list = LogInWithExtras(app, 45);

            // The first row is read on the main thread, like every view model value in these
            // tests.
            var first = app.OnMain(() => list.Candidates[0]);
            Assert.Equal(("Inès Lambert", "Barman Lyon", false), app.OnMain(() => (first.FullName, first.CampaignName, first.Opened)));
            // The cast throws if the row's preview is not a UriImageSource.
            Assert.EndsWith("/files/avatar-1.png", ((UriImageSource)first.PreviewSource).Uri.ToString());
            Assert.Equal(50, app.OnMain(() => list.Candidates.Count));

            // Scrolling to the end loads the next page (into the list on the main thread).
            var rows = app.OnMain(() => Master().Master.FindByName<ListView>("CandidateList"));
            // Hooked before scrolling, so only notifications from the next page's load are
            // counted.
            var offMain = OffMain(app, list);
            // Six scrolls and a render lay the rows out down to the last one, and its appearance
            // asks for the next page: 50 + 5 = 55.
            app.OnMain(() => { for (var i = 0; i < 6; i++) app.Screen.Scroll(rows); app.Screen.Render(); });
            See(app, () => list.Candidates.Count == 55);
            // No change notification came from a background thread while the page was added.
            Assert.False(offMain());

            // Pull to refresh shows an application added on the server.
            lock (app.Server.State)
                AddApplication(app.Server.State, 300, "Newest", DateTimeOffset.Now, false);
            // SendRefreshing stands in for the pull gesture. The added application is unread and
            // dated now, so it sorts first: 55 + 1 = 56.
            app.OnMain(() => ((IListViewController)rows).SendRefreshing());
            See(app, () => list.Candidates.Count == 56 && list.Candidates[0].FullName == "Newest Person");

            // The menu's filters.
            var menu = app.OnMain(() => (MenuViewModel)OpenMenu().BindingContext);
            // The New filter keeps only unread applications, 7 of the 56, and the menu counts the
            // same 7.
            TapText(app, "<tap> New");
            See(app, () => !list.IsBusy && list.Candidates.Count == 7);
            Assert.All(app.OnMain(() => list.Candidates.Select(c => c.Opened).ToList()), Assert.False);
            Assert.True(app.OnMain(() => menu.CandidateListViewModel.FilterNewActivated));
            Assert.Equal(7, app.OnMain(() => menu.CandidatesNotOpenedNumber));
            // FilterColours reads the two tappable labels of the menu; the active filter's colour
            // differs from the other's.
            var colours = app.OnMain(() => FilterColours());
            Assert.NotEqual(colours.All, colours.New);
            // The menu is presented again before the All filter is tapped.
            OpenMenu();
            TapText(app, "<tap> All");
            // The screen is still at the list's end, so the next page follows the first.
            See(app, () => !list.IsBusy && list.Candidates.Count == 56);
            // Back on All, the two colours have swapped places in the (All, New) tuple.
            Assert.Equal((colours.New, colours.All), app.OnMain(() => FilterColours()));
        }

        [Fact]
        public void ANewApplicationShowsTheBannerThatRefreshesTheList()
        {
            using var app = new JobApp();
            app.Start();
            var list = LogIn(app);
            // Dated a little ahead, so that a refresh of the list before the poll (the app refreshes when the
            // network comes back) leaves it new for the poll.
            lock (app.Server.State)
                AddApplication(app.Server.State, 300, "Newest", DateTimeOffset.Now.AddMinutes(5), false);

            // The list asks the server for new applications every minute.
            See(app, () => list.NewCandidatesNumber == 1, 90);
            // The banner is the only Button in the list's header.
            var banner = app.OnMain(() => Master().Master.FindByName<ListView>("CandidateList").HeaderElement.Descendants().OfType<Button>().Single());
            Assert.Equal("1 new candidates", app.OnMain(() => banner.Text));
            // Clicking the banner reloads the list, which brings in the new application first: 10
            // + 1 = 11, and the counter drops to 0.
            app.OnMain(() => ((IButtonController)banner).SendClicked());
            See(app, () => list.NewCandidatesNumber == 0 && list.Candidates.Count == 11 && list.Candidates[0].FullName == "Newest Person");
        }

        [Fact]
        public void ARefreshThatTheServerFailsKeepsTheListAndIsNotRepeatedAtOnce()
        {
            using var app = new JobApp();
            app.Start();
            var list = LogIn(app);

            // From now on the server answers every request with an error (as while it restarts).
            app.Server.Stop();
            // Bound to the same base URL, this listener takes every request the app makes once the
            // server has stopped.
            using var failing = new HttpListener();
            failing.Prefixes.Add(app.Server.BaseUrl);
            failing.Start();
            var fetches = 0;
            // The loop runs on a background task; GetContext blocks until the next request
            // arrives.
            Task.Run(() =>
            {
                while (failing.IsListening)
                {
                    var context = failing.GetContext();
                    // Only list fetches carry limit=50, so fetches counts refresh attempts, while
                    // other requests also get 503 but are not counted.
                    if (context.Request.Url.Query.Contains("limit=50"))
                        Interlocked.Increment(ref fetches);
                    context.Response.StatusCode = 503;
                    context.Response.Close();
                }
            });

            // A single pull to refresh against the failing server.
            app.OnMain(() => ((IListViewController)Master().Master.FindByName<ListView>("CandidateList")).SendRefreshing());
            // After three seconds exactly one fetch was made, so the failure does not trigger a
            // quick retry, and the list still holds its 10 rows.
            Thread.Sleep(3000);
            Assert.Equal(1, fetches);
            Assert.Equal(10, app.OnMain(() => list.Candidates.Count));
        }

        [Fact]
        public void SearchFindsByNameEmailOrCampaignAndOpensAResult()
        {
            using var app = new JobApp();
            app.Start();
            var list = LogIn(app);
            var search = list.SearchViewModel;
            // Hooked before any search, so every results notification is checked for the thread it
            // came on.
            var offMain = OffMain(app, search);
            // StartSearchCommand puts the SearchBar into the master page, which is looked up only
            // after it runs.
            app.OnMain(() => list.StartSearchCommand.Execute(null));
            var bar = app.OnMain(() => Master().Master.Descendants().OfType<SearchBar>().Single());

            // Find types the text, presses the search button, waits until the search is no longer
            // busy and returns the names found.
            string[] Find(string text)
            {
                app.OnMain(() => { bar.Text = text; ((ISearchBarController)bar).OnSearchButtonPressed(); });
                See(app, () => !search.IsBusy);
                return app.OnMain(() => search.Candidates.Select(c => c.FullName).ToArray());
            }

            Assert.Equal(new[] { "Emma Petit" }, Find("emma"));
            Assert.Equal(new[] { "Inès Lambert" }, Find("ines.lambert@mail"));
            // A query that matches nothing leaves the results empty, and the screen prints the "No
            // result" label.
            Assert.Empty(Find("zzzz"));
            Assert.Contains("\"No result\"", app.OnMain(() => app.Screen.Render()));

            // A campaign suggestion fills the search.
            app.OnMain(() => bar.Text = "");
            TapText(app, "<tap> Waiter Paris");
            // Candidates is compared with ?. because it can still be null before the first results
            // arrive.
            See(app, () => search.SearchText == "Waiter Paris" && !search.IsBusy && search.Candidates?.Count == 3);

            // Matching only after the "Results" line keeps the tap off any earlier line that holds
            // the same name.
            TapText(app, "Louis Fournier", after: "\"Results\"");
            See(app, () => list.Details?.IsAnswersLoaded == true);
            Assert.Equal("Louis Fournier", app.OnMain(() => list.Details.FullName));
            // The results reach the screen's bindings on the main thread.
            Assert.False(offMain());
        }

        [Fact]
        public void TheNextPageOfResultsIsAddedOnceWhenItsRowShowsAgainMeanwhile()
        {
            using var app = new JobApp();
            // The 55 extras match "Extra" and the 10 seeded applications do not: the first page
            // holds 50 and the next one 5.
            var search = LogInWithExtras(app, 55).SearchViewModel;
            app.OnMain(() => { search.SearchText = "Extra"; search.SearchCommand.Execute(null); });
            See(app, () => search.Candidates?.Count == 50);
            // Watches the results collection itself, not the view model.
            var offMain = OffMain(app, search.Candidates);

            // The row that loads the next page shows, goes and shows again before that page has come.
            lock (app.Server.State)
                app.OnMain(() => { search.ItemListAppearing(search.Candidates[47]); search.ItemListAppearing(search.Candidates[47]); });
            // The row at index 47 is made to appear twice while the test holds the server state's
            // lock. A second load would push the count to 60; the wait stops at 55 or more with
            // loading over.
            See(app, () => search.Candidates.Count >= 55 && !search.IsLoadingMore);
            // The pause leaves room for a duplicate page to arrive before counting.
            Thread.Sleep(1000);
            // 55 distinct names and 55 rows: the next page was appended exactly once.
            Assert.Equal(55, app.OnMain(() => search.Candidates.Select(c => c.FullName).Distinct().Count()));
            Assert.Equal(55, app.OnMain(() => search.Candidates.Count));
            Assert.False(offMain());
        }

        [Fact]
        public void TheDetailsShowEveryAnswerTypeAndMarkTheApplicationRead()
        {
            using var app = new JobApp();
            app.Start();
            var list = LogIn(app);

            TapText(app, "Lucas Bernard");
            See(app, () => list.Details?.IsAnswersLoaded == true);
            var details = list.Details;
            // The score is set some time after the answers load, so it is waited for.
            See(app, () => details.ScorePercentage == 100);
            Assert.Equal(("Lucas Bernard", "Barman Lyon", true, 4.0), app.OnMain(() => (details.FullName, details.CampaignName, details.ScoreVisible, details.AverageEvaluation)));
            var screen = app.OnMain(() => app.Screen.Render());
            // The host prints each label's text inside quotes, so every expected text is searched
            // with its quotes.
            foreach (var text in new[] { "10/03 08:00", "Question 1 of 6", "I love meeting people.", "2025-04-01", "Yes (+2)", "French (+1)", "Question 6 of 6", "No answer" })
                Assert.Contains("\"" + text + "\"", screen);
            // Exactly one video answer shows among the six answers.
            Assert.Single(app.OnMain(() => Top().Descendants().OfType<VideoAnswerView>().ToList()));
            // Opening the details marks application 101 read on the server.
            See(app, () => Read(app, 101));

            app.OnMain(() => app.Screen.Back());
            // Going back clears Details before another candidate is opened.
            See(app, () => list.Details == null);
            TapText(app, "Nathan Girard");
            See(app, () => list.Details?.IsAnswersLoaded == true && list.Details.FullName == "Nathan Girard");
            // This candidate's video is not on the server, so its answer prints the unavailable
            // text.
            Assert.Contains("\"This video is not available\"", app.OnMain(() => app.Screen.Render()));
        }

        [Fact]
        public void OnATabletDetailsThatFailToLoadLeaveThePaneToItsDefault()
        {
            using var app = new JobApp();
            app.Start(tablet: true);
            var list = LogIn(app);
            // With application 105 gone from the server, loading its details fails and an alert
            // appears.
            lock (app.Server.State)
                app.Server.State.Applications.RemoveAll(a => a.Id == 105);

            TapText(app, "Nathan Girard");
            See(app, () => app.Screen.Alert != null);
            app.OnMain(() => app.Screen.Answer(true));

            // Once the alert is answered, the tablet's details pane is back to its "No candidate"
            // text.
            See(app, () => list.Details == null && app.Screen.Render().Contains("\"No candidate\""));
        }

        [Fact]
        public void AnAppLinkOpensItsApplicationAndAnotherClientsIsForbidden()
        {
            using var app = new JobApp();
            // The app starts from a link to application 102, which opens once the other recruiter
            // has logged in.
            app.Start("https://app.hiring.example/application/102");
            var list = LogIn(app, "bruno@client.example", "bruno-pass");
            See(app, () => list.Details?.IsAnswersLoaded == true);
            Assert.Equal("Emma Petit", app.OnMain(() => list.Details.FullName));

            app.OnMain(() => app.Screen.Back());
            // A link with a non-numeric id, then one to an application of another client: an
            // "Access denied" alert shows and no details open.
            app.OnMain(() => Application.Current.SendOnAppLinkRequestReceived(new Uri("https://app.hiring.example/application/abc")));
            app.OnMain(() => Application.Current.SendOnAppLinkRequestReceived(new Uri("https://app.hiring.example/application/111")));
            See(app, () => app.Screen.Alert != null);
            Assert.Equal("Access denied", app.Screen.Alert.Title);
            Assert.Null(app.OnMain(() => list.Details));

            // Answering the alert and following a link to an application of the recruiter's own
            // client opens it.
            app.OnMain(() => { app.Screen.Answer(true); Application.Current.SendOnAppLinkRequestReceived(new Uri("https://app.hiring.example/application/110")); });
            See(app, () => list.Details?.IsAnswersLoaded == true);
            Assert.Equal("Inès Lambert", app.OnMain(() => list.Details.FullName));
        }

        [Fact]
        public void TheBulletinShowsOnceAndAgainFromTheMenu()
        {
            using var app = new JobApp();
            app.Start();
            // app.Login is used on its own, so the bulletin that a new device shows stays open.
            app.Login();
            See(app, () => Bulletin() != null);
            var bulletin = app.OnMain(() => (BulletinViewModel)Bulletin().BindingContext);
            // The first page: no previous page, a next one.
            Assert.Equal(("What's new", 0, false, true), app.OnMain(() => (bulletin.Model.Title, bulletin.CurrentPageIndex, bulletin.HasPrevious, bulletin.HasNext)));
            Assert.Contains("Edit or delete your comments", app.OnMain(() => app.Screen.Render()));

            // Next reaches page 1, the last page: HasNext turns false.
            TapText(app, "(Next)");
            Assert.Equal((1, true, false), app.OnMain(() => (bulletin.CurrentPageIndex, bulletin.HasPrevious, bulletin.HasNext)));
            Assert.Contains("Download applications to watch", app.OnMain(() => app.Screen.Render()));
            // The first StackLayout holding a gesture recognizer is the back control, which
            // returns to page 0.
            app.OnMain(() => Tap(Bulletin().Descendants().OfType<StackLayout>().First(s => s.GestureRecognizers.Count > 0)));
            Assert.Equal(0, app.OnMain(() => bulletin.CurrentPageIndex));
            // Closing the popup saves the bulletin's id, 4, in the app properties under
            // LastBulletinId.
            app.OnMain(() => Tap(Bulletin().Descendants().OfType<Image>().First(i => i.AutomationId == "ClosePopupButton")));
            Assert.Null(app.OnMain(() => Bulletin()));
            Assert.Equal(4, app.OnMain(() => (int)Application.Current.Properties["LastBulletinId"]));

            OpenMenu();
            // The menu's entry shows the bulletin again even though it was closed.
            TapText(app, "(What's new)");
            Assert.NotNull(app.OnMain(() => Bulletin()));

            // A restart on the same device (logged in again by itself) does not show the same bulletin again.
            app.Start();
            // The restart keeps the session, so the list comes back with its 10 rows without
            // logging in.
            See(app, () => (Top() as CandidateMasterPage)?.Master.BindingContext is CandidateListViewModel list && list.Candidates.Count == 10);
            // HasBulletin turning true means the bulletin information has arrived; one second
            // later, no popup has opened because LastBulletinId already holds its id.
            See(app, () => CurrentUserService.Instance.CurrentUser.CurrentRecruiter.HasBulletin);
            Thread.Sleep(1000);
            Assert.Null(app.OnMain(() => Bulletin()));
        }

        [Fact]
        public void OnATabletTheBackButtonClosesTheBulletinLeftOpenBesideAnotherOne()
        {
            using var app = new JobApp();
            app.Start(tablet: true);
            app.Login();
            // TabletBulletins looks through the whole master page, since on a tablet the bulletin
            // is not inside the master pane.
            See(app, () => TabletBulletins().Count == 1);
            // The menu stays beside the list on a tablet, so its bulletin opens over the first one.
            OpenMenu();
            TapText(app, "(What's new)");
            Assert.Equal(2, app.OnMain(() => TabletBulletins().Count));

            // Closing the second bulletin leaves the first open; Back then closes that one too.
            app.OnMain(() => Tap(TabletBulletins()[1].Descendants().OfType<Image>().First(i => i.AutomationId == "ClosePopupButton")));
            app.OnMain(() => app.Screen.Back());
            Assert.Empty(app.OnMain(() => TabletBulletins()));
        }

        [Fact]
        public void AVideoAnswerPlaysPausesGoesFullScreenAndSticksOnScroll()
        {
            using var app = new JobApp();
            app.Start();
            var list = LogIn(app);
            TapText(app, "Lucas Bernard");
            See(app, () => list.Details?.IsAnswersLoaded == true);
            var details = list.Details;
            var answer = app.OnMain(() => Top().Descendants().OfType<VideoAnswerView>().Single());
            var video = app.OnMain(() => (VideoAnswerViewModel)answer.BindingContext);
            // The player's controller is the host's, which reports whether it is playing.
            var player = app.OnMain(() => (HostVideoController)answer.FindByName<VideoPlayer>("VideoPlayer").VideoView.Controller);
            // The overlay is tapped only once the answer can play.
            See(app, () => video.CanPlay);

            // Tapping the overlay starts playback in both the player and the view model.
            app.OnMain(() => Tap(answer.FindByName<BoxView>("PlayerOverlay")));
            Assert.True(app.OnMain(() => player.Playing && video.IsPlaying));
            // Playing the video marks answer 901 of application 101 opened on the server.
            See(app, () => { lock (app.Server.State) return app.Server.State.Applications.Single(a => a.Id == 101).Answers.Single(a => a.Id == 901).Opened; });

            // Scrolled out of sight, the playing video sticks to the screen; back in sight, it leaves.
            var content = app.OnMain(() => Top().Descendants().OfType<CandidateDetailsContentView>().Single());
            var sticky = app.OnMain(() => content.FindByName<ContentView>("StickyVideoContainer"));
            // One page of scrolling takes the playing video out of sight, and the sticky container
            // shows it.
            app.OnMain(() => app.Screen.ScrollPage());
            See(app, () => sticky.IsVisible && details.IsStickyVideoActivated);
            // Scrolling until ScrollY is 0 brings the answer back into sight.
            app.OnMain(() => { while (content.FindByName<ScrollView>("AnswerScrollView").ScrollY > 0) app.Screen.ScrollPage(); });
            See(app, () => !sticky.IsVisible && !details.IsStickyVideoActivated);

            // The image tap right after the question's line is the full-screen button; full screen
            // also enables landscape.
            TapText(app, "<tap> <image>", after: "\"Introduce yourself\"");
            Assert.True(app.OnMain(() => details.FullScreenActivated) && HostOrientationController.LandscapeEnabled);
            app.OnMain(() => details.HideFullScreenCommand.Execute(null));
            Assert.False(app.OnMain(() => details.FullScreenActivated) || HostOrientationController.LandscapeEnabled);

            // Tapping the video view pauses the player and the view model.
            app.OnMain(() => Tap(answer.FindByName<VideoPlayer>("VideoPlayer").VideoView));
            Assert.False(app.OnMain(() => player.Playing || video.IsPlaying));
        }

        /// <summary>
        /// Logs in and closes the bulletin that a new device shows first.
        /// </summary>
        private static CandidateListViewModel LogIn(JobApp app, string email = "alice@client.example", string password = "alice-pass")
        {
            var list = app.Login(email, password);
            // The bulletin flag arriving shows the bulletin information is loaded; the 500 ms
            // pause gives the popup time to open before it is closed.
            See(app, () => CurrentUserService.Instance.CurrentUser.CurrentRecruiter.HasBulletin);
            Thread.Sleep(500);
            app.OnMain(() =>
            {
                // Only closed when shown, since a restart on the same device does not show it
                // again.
                if (Bulletin() != null)
                    Tap(Bulletin().Descendants().OfType<Image>().First(i => i.AutomationId == "ClosePopupButton"));
            });
            return list;
        }

        /// <summary>
        /// Starts with that many more read applications on the server ("Extra0 Person"...), then logs in.
        /// </summary>
        private static CandidateListViewModel LogInWithExtras(JobApp app, int count)
        {
            lock (app.Server.State)
            {
                // Ids run from 200 to 200 + count - 1, each validated one hour before the previous
                // one, all already read.
                for (var i = 0; i < count; i++)
                    AddApplication(app.Server.State, 200 + i, "Extra" + i, DateTimeOffset.Parse("2025-02-01T09:00:00+01:00").AddHours(-i), true);
            }
            // The app starts only after the extras are added, so its first fetch already counts
            // them.
            app.Start();
            return LogIn(app);
        }

        /// <summary>
        /// Waits, looking at the screen as the host prints it (which lays the page out), until the condition holds.
        /// </summary>
        private static void See(JobApp app, Func<bool> condition, int seconds = 20) => app.WaitFor(() =>
        {
            // Rendering lays the page out, which raises row appearances as a real screen would.
            try
            {
                app.Screen.Render();
            }
            catch (InvalidOperationException)
            {
                // The app changed a collection off the main thread while the screen was printed.
            }
            // The condition is checked after each render until it holds or the seconds run out.
            return condition();
        }, seconds);

        /// <summary>
        /// Whether the view model or list has announced a change off the main thread since this call.
        /// </summary>
        private static Func<bool> OffMain(JobApp app, object source)
        {
            // The flag is shared by both handlers and the returned function; once set by |= it
            // stays set.
            var off = false;
            if (source is INotifyPropertyChanged properties)
                properties.PropertyChanged += (sender, e) => off |= !app.Host.MainThread.IsCurrent;
            if (source is INotifyCollectionChanged items)
                items.CollectionChanged += (sender, e) => off |= !app.Host.MainThread.IsCurrent;
            return () => off;
        }

        /// <summary>
        /// Campaign 4 for every added application, candidate id = id + 1000, email from the first
        /// name, UpdatedAt equal to ValidatedAt. Callers hold the state's lock.
        /// </summary>
        private static void AddApplication(State state, int id, string firstName, DateTimeOffset validated, bool read) =>
            state.Applications.Add(new RecruitingApi.Application { Id = id, CampaignId = 4, CandidateId = id + 1000, FirstName = firstName, LastName = "Person", Email = firstName + "@mail.example", Phone = "0600000000", Read = read, ValidatedAt = validated, UpdatedAt = validated });

        private static bool Read(JobApp app, int id)
        {
            // The state is read under its lock, since the server changes it from its own threads.
            lock (app.Server.State)
                return app.Server.State.Applications.Single(a => a.Id == id).Read;
        }

        private static Page Top() => Screen.TopPage();

        /// <summary>
        /// MainPage is a NavigationPage whose current page is a MasterDetailPage; the root of its
        /// detail's navigation is the candidate page. Each cast throws if the app shows something
        /// else.
        /// </summary>
        private static CandidateMasterPage Master() => (CandidateMasterPage)((MasterDetailPage)((NavigationPage)Application.Current.MainPage).CurrentPage).Detail.Navigation.NavigationStack[0];

        /// <summary>
        /// Null when no bulletin is open in the master pane.
        /// </summary>
        private static BulletinContentView Bulletin() => Master().Master.Descendants().OfType<BulletinContentView>().FirstOrDefault();

        private static System.Collections.Generic.List<BulletinContentView> TabletBulletins() => Master().Descendants().OfType<BulletinContentView>().ToList();

        private static Page OpenMenu()
        {
            var menu = (MasterDetailPage)((NavigationPage)Application.Current.MainPage).CurrentPage;
            // Presenting the master shows the menu, whose page is returned for searching.
            menu.IsPresented = true;
            return menu.Master;
        }

        private static (Color All, Color New) FilterColours()
        {
            // The first two tappable labels of the menu are the All and New filters, in that
            // order.
            var labels = OpenMenu().Descendants().OfType<Label>().Where(l => l.GestureRecognizers.Count > 0).ToList();
            return (labels[0].TextColor, labels[1].TextColor);
        }

        private static void Tap(View view)
        {
            // Every tap recognizer on the view fires, with the view as sender.
            foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>())
                tap.SendTapped(view);
        }

        /// <summary>
        /// Taps, as in the host, the first numbered element of the printed screen whose line holds the text
        /// (and comes after the line holding <paramref name="after"/>).
        /// </summary>
        private static void TapText(JobApp app, string text, string after = null) => app.OnMain(() =>
        {
            // SkipWhile drops the lines before the first one holding after, keeping that line;
            // without after nothing is dropped.
            var lines = app.Screen.Render().Split('\n').SkipWhile(l => after != null && !l.Contains(after));
            // First throws if no line matches. A line such as "12. <tap> New" matches.
            var line = lines.First(l => Regex.IsMatch(l, @"^\s*\d+\. ") && l.Contains(text));
            // The element's number is the first run of digits in the line, 12 in that example.
            app.Screen.Tap(int.Parse(Regex.Match(line, @"\d+").Value));
        });
    }
}
