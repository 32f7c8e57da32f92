/*
 * Exercises the actions a recruiter takes on one candidate's details page. Each action runs
 * through a view model command on the main thread and is then checked both on the rendered screen
 * and in the test server's state. The opening helper logs in, selects the candidate from the list,
 * and returns the details view model once its answers are loaded. OpenPanel then switches the
 * bottom panel and waits for the refetch this triggers. OnServer reads the server state under its
 * lock, and tests poll it with WaitFor until a request has landed before checking the screen. The
 * document presenter and phone dialer fakes are static and outlive each test, so tests reset or
 * vary what they read from them.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using AndroidHost;
using Eltetec.Recruiter.Presentation.ViewModels;
using Xamarin.Forms;
using Xunit;

namespace Eltetec.Recruiter.Tests.Jobs
{
    /// <summary>
    /// The jobs on a candidate (folder, comments, opinion, evaluation, requisites, call) as alice
    /// does them on Lucas Bernard (application 101, candidate 501), checked on the screen and on the server.
    /// </summary>
    public class ActionJobsTests
    {
        /// <summary>
        /// Ids from the server's fixture: the opened application and its candidate, the signed-in
        /// recruiter account, and the criterion whose stars are checked.
        /// </summary>
        private const int Lucas = 101, LucasCandidate = 501, Alice = 12, Motivation = 7;

        /// <summary>
        /// Logs in, taps Lucas Bernard's row and waits for his details to be fetched.
        /// </summary>
        private static CandidateDetailsViewModel OpenLucas(JobApp app) => OpenLucas(app, out _);

        /// <summary>
        /// This overload also hands back the list view model, whose rows the folder test checks.
        /// </summary>
        private static CandidateDetailsViewModel OpenLucas(JobApp app, out CandidateListViewModel list)
        {
            app.Start();
            // Alice has read the bulletin already: its popup is added from a worker thread and
            // can break the login's page push (reported, left to the bulletin's job).
            var bulletin = OnServer(app, s => s.Bulletin.Id);
            // Storing the server's current bulletin id as the last one seen keeps the bulletin
            // popup from appearing during login.
            app.OnMain(() => Application.Current.Properties["LastBulletinId"] = bulletin);
            list = app.Login();
            var candidates = list.Candidates;
            // The row's selection command runs on the main thread, as a tap would.
            app.OnMain(() => candidates.First(c => c.FullName == "Lucas Bernard").CandidateSelectionCommand.Execute(null));
            CandidateDetailsViewModel details = null;
            // The details page counts as ready only once its view model has loaded its answers.
            app.WaitFor(() => (details = (Screen.TopPage() as ContentPage)?.Content?.BindingContext as CandidateDetailsViewModel)?.Answers != null);
            return details;
        }

        private static T OnServer<T>(JobApp app, Func<RecruitingApi.State, T> read)
        {
            // Every read takes the same lock the tests take when they change the state, so a read
            // never sees a half-made change.
            lock (app.Server.State)
                return read(app.Server.State);
        }

        /// <summary>
        /// Opens a panel as its tap in the bottom bar does, and waits until the details fetch that
        /// opening starts has reached the view model (the application is briefly not evaluable meanwhile),
        /// which it does on the main thread, as the view is bound to it.
        /// </summary>
        private static void OpenPanel(JobApp app, CandidateDetailsViewModel details, CandidateDetailsViewModel.PanelVisibilityStatus panel)
        {
            // A new entity object after the panel change shows that the refetched details have
            // been applied.
            var before = details.Application.Entity;
            var onMain = false;
            using var fetched = new ManualResetEventSlim();
            PropertyChangedEventHandler seen = (sender, e) =>
            {
                // Only a change raised with a new entity counts; notifications for the old entity
                // are ignored.
                if (e.PropertyName == "IsEvaluationEnabled" && details.Application.Entity != before)
                {
                    // Records whether the update came on the main thread. This is asserted after
                    // the wait, because an assertion inside the handler would be lost.
                    onMain = app.Host.MainThread.IsCurrent;
                    fetched.Set();
                }
            };
            details.PropertyChanged += seen;
            app.OnMain(() => details.PanelVisibility = panel);
            // Up to 20 seconds for the refetch to arrive; false means it never reached the view
            // model.
            Assert.True(fetched.Wait(TimeSpan.FromSeconds(20)), "no fetch");
            // Unsubscribing before the event is disposed keeps later property changes from setting
            // it.
            details.PropertyChanged -= seen;
            Assert.True(onMain, "fetch handled off the main thread");
        }

        [Fact]
        public void ShortlistArchiveAndTheCurrentFolderAgainReturnsToOnGoing()
        {
            using var app = new JobApp();
            var details = OpenLucas(app, out var list);
            // The list row is kept to check that its folder icon follows changes made on the
            // details page.
            var row = app.OnMain(() => list.Candidates.First(c => c.FullName == "Lucas Bernard"));
            OpenPanel(app, details, CandidateDetailsViewModel.PanelVisibilityStatus.Folder);
            string Folder() => OnServer(app, s => s.Applications.First(a => a.Id == Lucas).Folder);

            app.OnMain(() => details.FolderPanelViewModel.ShortlistCommand.Execute(null));
            // Each folder change is confirmed on the server first, then on the details page's
            // indicator class.
            app.WaitFor(() => Folder() == "shortlisted");
            Assert.Equal("ShortlistIndicator", app.OnMain(() => details.FolderClass));
            // A shortlisted row shows a folder image; back in ongoing it shows none.
            Assert.NotNull(app.OnMain(() => row.FolderImageSource));

            app.OnMain(() => details.FolderPanelViewModel.ArchiveCommand.Execute(null));
            app.WaitFor(() => Folder() == "archived");
            Assert.Equal("ArchiveIndicator", app.OnMain(() => details.FolderClass));
            // Once archived, CanArchive is false, and running the archive command again moves the
            // application back to ongoing.
            Assert.False(app.OnMain(() => details.FolderPanelViewModel.CanArchive));

            app.OnMain(() => details.FolderPanelViewModel.ArchiveCommand.Execute(null));
            app.WaitFor(() => Folder() == "ongoing");
            Assert.Equal("OnGoingIndicator", app.OnMain(() => details.FolderClass));
            Assert.Null(app.OnMain(() => row.FolderImageSource));
        }

        [Fact]
        public void CommentsAreAddedEditedCancelledAndDeleted()
        {
            using var app = new JobApp();
            var details = OpenLucas(app);
            var panel = details.CommentPanelViewModel;
            OpenPanel(app, details, CandidateDetailsViewModel.PanelVisibilityStatus.Comments);
            string Kept(int id) => OnServer(app, s => s.Comments.FirstOrDefault(c => c.Id == id)?.Content);
            int count = OnServer(app, s => s.Comments.Count);

            app.OnMain(() => panel.AddNewCommentCommand.Execute(null));
            // Running the add command with no content adds nothing, so the panel still lists its
            // two comments.
            Assert.Equal(2, app.OnMain(() => panel.Comments.Count));
            app.OnMain(() => panel.NewCommentContent = "Met him today.");
            app.OnMain(() => panel.AddNewCommentCommand.Execute(null));
            // The server's count rises by one once the comment has been posted.
            app.WaitFor(() => OnServer(app, s => s.Comments.Count) == count + 1);
            var added = OnServer(app, s => s.Comments.Last());
            // The new comment belongs to the signed-in recruiter and the opened application.
            Assert.Equal(("Met him today.", Alice, Lucas), (added.Content, added.RecruiterId, added.ApplicationId));
            // The comment becomes editable only after the server has answered with it.
            app.WaitFor(() => panel.Comments.Last().IsUpdatable);
            // The rendered line shows the author, empty fields, the relative time and the content,
            // separated by bars.
            Assert.Contains("Alice Martin | | | just now | Met him today.", app.Render());

            var comment = app.OnMain(() => panel.Comments.Last());
            // Opening the menu, changing the text and cancelling restores the previous content and
            // leaves no comment in edition.
            app.OnMain(() => { comment.ShowContextualMenuCommand.Execute(null); comment.Content = "Not sent"; comment.CancelEditCommand.Execute(null); });
            Assert.Null(app.OnMain(() => panel.EditedComment));
            Assert.Contains("| just now | Met him today.", app.Render());

            // The same steps with update send the new text to the server.
            app.OnMain(() => { comment.ShowContextualMenuCommand.Execute(null); comment.Content = "Met him twice."; comment.UpdateCommand.Execute(null); });
            app.WaitFor(() => Kept(added.Id) == "Met him twice.");
            Assert.Contains("| just now | Met him twice.", app.Render());

            app.OnMain(() => { comment.ShowContextualMenuCommand.Execute(null); comment.DeleteCommand.Execute(null); });
            app.WaitFor(() => Kept(added.Id) == null);
            Assert.DoesNotContain("Met him", app.Render());
            // After the deletion the panel is back to its two original comments.
            Assert.Equal(2, app.OnMain(() => panel.Comments.Count));
        }

        [Fact]
        public void ThumbsDownReplacesTheOpinionAndTappingItAgainRemovesIt()
        {
            using var app = new JobApp();
            var details = OpenLucas(app);
            var panel = details.CommentPanelViewModel;
            OpenPanel(app, details, CandidateDetailsViewModel.PanelVisibilityStatus.Comments);
            string Mine() => OnServer(app, s => s.Opinions.FirstOrDefault(o => o.ApplicationId == Lucas && o.RecruiterId == Alice)?.Value);
            (bool, bool, int, int) Seen() => app.OnMain(() => (panel.CurrentOpinionUp, panel.CurrentOpinionDown, panel.OpinionUpCount, panel.OpinionDownCount));

            // Starting state: this recruiter's opinion is up, with one up and one down in total.
            Assert.Equal((true, false, 1, 1), Seen());

            app.OnMain(() => panel.UpdateOpinionCommand.Execute("-1"));
            app.WaitFor(() => Mine() == "down");
            // Thumbs down replaces the up opinion: up goes from 1 to 0 and down from 1 to 2.
            Assert.Equal((false, true, 0, 2), Seen());

            app.OnMain(() => panel.UpdateOpinionCommand.Execute("-1"));
            app.WaitFor(() => Mine() == null);
            // Tapping down again removes the opinion: down drops from 2 to 1 and nothing is
            // selected.
            Assert.Equal((false, false, 0, 1), Seen());
        }

        [Fact]
        public void StarsAreSetAndRemovedBesideAColleaguesAndTheAverageFollows()
        {
            using var app = new JobApp();
            var details = OpenLucas(app);
            var panel = details.EvaluationPanelViewModel;
            int? Mine() => OnServer(app, s => s.Evaluations.FirstOrDefault(e => e.CandidateId == LucasCandidate && e.RecruiterId == Alice && e.CriterionId == Motivation)?.Value);
            // The command takes a zero-based star index, so Tap(1) stores 2 on the server and
            // Tap(2) stores 3.
            void Tap(int star) => app.OnMain(() => panel.CurrentRecruiterEvaluating.Evaluations[0].UpdateEvaluationCommand.Execute(star));
            // The header shows the mean of every recruiter's stars (Diction 3 by alice, Motivation 5 by bruno).
            void Average(double expected) => Assert.Contains("\"" + app.OnMain(() => string.Format("{0:0.0}", expected)) + "\"", app.Render());

            OpenPanel(app, details, CandidateDetailsViewModel.PanelVisibilityStatus.Evaluation);
            // The panel opens on the signed-in recruiter's own evaluations.
            Assert.Same(panel.CurrentRecruiterEvaluating, app.OnMain(() => panel.SelectedRecruiterEvaluating));
            Tap(1);
            app.WaitFor(() => Mine() == 2);
            Tap(2);
            app.WaitFor(() => Mine() == 3);
            Assert.Equal(3, app.OnMain(() => panel.CurrentRecruiterEvaluating.Evaluations[0].Value));
            // With 3 set on this criterion the mean is (3 + 3 + 5) / 3 ≈ 3.67, rendered as "3.7".
            // The expected text is formatted on the main thread so its decimal separator matches
            // the app's.
            Average((3 + 3 + 5) / 3.0);

            // Tapping the star that is already set removes the evaluation, and the shown value
            // drops to 0.
            Tap(2);
            app.WaitFor(() => Mine() == null);
            Assert.Equal(0, app.OnMain(() => panel.CurrentRecruiterEvaluating.Evaluations[0].Value));
            // Without this recruiter's star the mean is (3 + 5) / 2 = 4.0.
            Average((3 + 5) / 2.0);

            // Single throws unless exactly one other recruiter is evaluating.
            var bruno = app.OnMain(() => panel.RecruitersEvaluating.Single());
            Assert.Equal("BL", bruno.Initials);
            app.OnMain(() => bruno.RecruiterEvaluatingSelectionCommand.Execute(null));
            // Selecting the colleague marks them selected and shows their stored star value.
            Assert.True(app.OnMain(() => bruno.IsSelected && panel.SelectedRecruiterEvaluating == bruno));
            Assert.Equal(5, app.OnMain(() => bruno.Evaluations[0].Value));
        }

        [Fact]
        public void ARequisiteIsDownloadedPresentedAndRemovedWhenClosed()
        {
            using var app = new JobApp();
            var details = OpenLucas(app);
            // The presenter's open document is static, so closing first clears any document left
            // by an earlier test.
            app.OnMain(() => HostDocumentPresenter.Close());
            app.OnMain(() => details.ShowRequisitesCommand.Execute(null));
            var requisites = app.OnMain(() => details.RequisiteListViewModel.Requisites);
            // The application has a single requisite, named CV.
            Assert.Equal(new[] { "CV" }, requisites.Select(r => r.Model.Name));

            app.OnMain(() => requisites[0].SelectCommand.Execute(null));
            app.WaitFor(() => HostDocumentPresenter.OpenDocument != null);
            var path = HostDocumentPresenter.OpenDocument;
            // The presented file holds exactly the bytes the server serves as cv.pdf.
            Assert.Equal(OnServer(app, s => s.Files["cv.pdf"]), File.ReadAllBytes(path));

            app.OnMain(() => HostDocumentPresenter.Close());
            // Closing the presenter deletes the downloaded file.
            Assert.False(File.Exists(path));

            // Missing on the server: the loading ends, with no document.
            lock (app.Server.State)
                app.Server.State.Files.Remove("cv.pdf");
            app.OnMain(() => requisites[0].SelectCommand.Execute(null));
            // With the file gone from the server, the loading flag still clears and nothing is
            // presented.
            app.WaitFor(() => !details.RequisiteListViewModel.DocumentLoading);
            Assert.Null(HostDocumentPresenter.OpenDocument);
        }

        [Fact]
        public void TheCallIsConfirmedBeforeTheNumberGoesToTheDialer()
        {
            using var app = new JobApp();
            lock (app.Server.State)
                app.Server.State.Applications.First(a => a.Id == Lucas).Phone = "0611" + new Random().Next(100000, 999999);
            var number = OnServer(app, s => s.Applications.First(a => a.Id == Lucas).Phone);
            var details = OpenLucas(app);

            app.OnMain(() => details.CallCommand.Execute(null));
            // The confirmation alert shows the number as its message.
            app.WaitFor(() => app.Screen.Alert?.Message == number);
            app.OnMain(() => app.Screen.Answer(false));
            app.OnMain(() => details.CallCommand.Execute(null));
            app.WaitFor(() => app.Screen.Alert != null);
            // Declining sent nothing to the dialer, and a second call asks again before dialling.
            Assert.NotEqual(number, HostPhoneDialer.LastNumber);

            app.OnMain(() => app.Screen.Answer(true));
            // Only a confirmation hands the number to the dialer.
            app.WaitFor(() => HostPhoneDialer.LastNumber == number);
        }

        [Fact]
        public void AViewerAddsNoCommentOpinionOrEvaluation()
        {
            using var app = new JobApp();
            lock (app.Server.State)
                app.Server.State.Users.SelectMany(u => u.Accounts).First(a => a.Id == Alice).Acl = "viewer";
            var details = OpenLucas(app);
            Assert.False(app.OnMain(() => details.Application.Evaluable));
            var before = OnServer(app, s => (s.Comments.Count, s.Opinions.Count, s.Evaluations.Count));

            app.OnMain(() =>
            {
                details.CommentPanelViewModel.NewCommentContent = "Read only";
                details.CommentPanelViewModel.AddNewCommentCommand.Execute(null);
                details.CommentPanelViewModel.UpdateOpinionCommand.Execute("-1");
                // Every recruiter's third criterion is tapped, the signed-in recruiter's own
                // included.
                foreach (var recruiter in details.EvaluationPanelViewModel.RecruitersEvaluating.Append(details.EvaluationPanelViewModel.CurrentRecruiterEvaluating))
                    recruiter.Evaluations[2].UpdateEvaluationCommand.Execute(1);
            });

            // The screen is unchanged: two comments, one up and one down opinion.
            Assert.Equal((2, 1, 1), app.OnMain(() => (details.CommentPanelViewModel.Comments.Count, details.CommentPanelViewModel.OpinionUpCount, details.CommentPanelViewModel.OpinionDownCount)));
            // The mean is still the 4.0 left by the fixture's two stars.
            Assert.Equal(4.0, app.OnMain(() => details.AverageEvaluation));
            // Nothing reached the server either.
            Assert.Equal(before, OnServer(app, s => (s.Comments.Count, s.Opinions.Count, s.Evaluations.Count)));
        }
    }
}
