/*
 * Starts the whole app on the Android host with its three service URLs taken from environment
 * variables, then checks the login screen and builds every other screen. The single test sets the
 * variables before App exists, creates App on the host's main thread, waits for the translated
 * login texts and then runs ConstructEveryView on that same thread. ConstructEveryView builds one
 * candidate application with evaluations and one answer of each kind, binds each view to a view
 * model made from it, and checks each view's content, its texts and the answer view chosen per
 * answer. Descendants and Texts walk the logical tree these checks read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AndroidHost;
using Eltetec.Common.Helpers;
using Eltetec.Common.Presentation.Components;
using Eltetec.Recruiter.Business.Models;
using Eltetec.Recruiter.Business.Service;
using Eltetec.Recruiter.Entities;
using Eltetec.Recruiter.Entities.AnswerContent;
using Eltetec.Recruiter.Presentation;
using Eltetec.Recruiter.Presentation.Content;
using Eltetec.Recruiter.Presentation.Pages;
using Eltetec.Recruiter.Presentation.ViewModels;
using Eltetec.Recruiter.Presentation.ViewModels.Answer;
using Xamarin.Forms;
using Xunit;

namespace Eltetec.Recruiter.Tests.AppUi
{
    /// <summary>
    /// The app starts on the host and every screen of 010 loads its XAML with its view model.
    /// </summary>
    public class AppUiTests
    {
        /// <summary>
        /// Base of all three service URLs set in the test; each URL is this base plus a suffix, so
        /// the API URL is the base followed by "api/".
        /// </summary>
        private const string Unreachable = "http://127.0.0.1:9/";

        [Fact]
        public void AppStartsOnTheLoginPageAndEveryViewLoadsWithItsViewModel()
        {
            // The variables must be set before App is constructed, since the asserts right after
            // construction expect App to have read its API, configuration and translation URLs
            // from them.
            Environment.SetEnvironmentVariable("RECRUITER_API_URL", Unreachable + "api/");
            Environment.SetEnvironmentVariable("RECRUITER_CONFIG_URL", Unreachable + "configuration");
            Environment.SetEnvironmentVariable("RECRUITER_TRANSLATION_URL", Unreachable + "translation");
            // Each run gets its properties file in a new folder from Domain.DomainApp.NewFolder,
            // so settings from an earlier run are not read.
            var host = Host.Setup(Path.Combine(Domain.DomainApp.NewFolder(), "properties.json"));

            // App is created on the host's main thread; Invoke hands back a task and Result blocks
            // the test thread until construction ends, rethrowing any failure.
            var app = host.MainThread.Invoke(() => Task.FromResult(new App())).Result;

            Assert.Equal(Unreachable + "api/", app.APIURL);
            Assert.Equal(Unreachable + "configuration", app.ConfigURL);
            Assert.Equal(Unreachable + "translation", app.TranslationURL);
            // MainPage must be a NavigationPage or the cast throws; the page it shows first is the
            // login page.
            Assert.IsType<LoginPage>(((NavigationPage)app.MainPage).CurrentPage);
            // The bulletin stylesheet must be found through ResourceHandler, since bulletin views
            // depend on it.
            Assert.True(ResourceHandler.ResourceFileExists("CSS/bulletin.css"));

            // The login page is built again once the translations have loaded.
            List<string> LoginTexts() => host.MainThread.Invoke(() => Task.FromResult(Texts(app.MainPage))).Result;
            // Polls the login texts on the main thread for up to 10 seconds until the version line
            // appears; the SpinUntil result is not checked, so a timeout shows up as failing
            // Contains asserts below.
            SpinWait.SpinUntil(() => LoginTexts().Contains("Version " + HostVersionService.AppVersion), TimeSpan.FromSeconds(10));
            var texts = LoginTexts();
            Assert.Contains("Recruiter", texts);
            Assert.Contains("Email", texts);
            Assert.Contains("Log in", texts);
            Assert.Contains("Version " + HostVersionService.AppVersion, texts);
            // Every Image in the login page's logical tree must have had its source set.
            Assert.All(Descendants(app.MainPage).OfType<Image>(), image => Assert.NotNull(image.Source));

            // Runs on the main thread because views are built there; Wait rethrows any failed
            // assert from inside.
            host.MainThread.Invoke(() => ConstructEveryView(app)).Wait();
        }

        /// <summary>
        /// Builds one application model by hand and a view for every screen part, bound to view
        /// models made from that model, then checks what those views render.
        /// </summary>
        private static void ConstructEveryView(App app)
        {
            var navigation = app.MainPage.Navigation;
            // Logs a recruiter in without a network call; its Entity serves as the application's
            // recruiter and as the author of the first evaluation.
            var recruiter = CurrentUserService.Instance.AutoLogin("token", 7, "Jane Doe", 3, "Acme", true, "", "", "", "jane@acme.example", "en");
            var criterion = new CriterionEntity(1, "Motivation", 1);
            // The answers list holds one answer of each content kind in a fixed order, plus a
            // video with an empty path and length 0 and a text answer with null content; the
            // answer-view assert below depends on this order.
            var candidate = new CandidateEntity.Builder
            {
                Id = 11,
                FinishedDate = DateTime.Now,
                Evaluations = new List<EvaluationEntity>
                {
                    new EvaluationEntity(criterion, 4, DateTime.Now, recruiter.Entity),
                    new EvaluationEntity(criterion, 2, DateTime.Now, new RecruiterEntity.Builder { Id = 8, Name = "Paul Martin" }.Build()),
                },
                Answers = new List<AnswerEntity>
                {
                    Answer(AnswerEntity.AnswerType.Text, new TextAnswerContentEntity("Because")),
                    Answer(AnswerEntity.AnswerType.Date, new DateAnswerContentEntity("2024-05-03")),
                    Answer(AnswerEntity.AnswerType.SimpleChoice, new SimpleChoiceAnswerContentEntity(new[] { new ChoiceEntity("Yes", true, 1) }, true)),
                    Answer(AnswerEntity.AnswerType.MultipleChoice, new MultipleChoiceAnswerContentEntity(new[] { new ChoiceEntity("A", false, 0) }, false)),
                    Answer(AnswerEntity.AnswerType.Video, new VideoAnswerContentEntity("http://127.0.0.1:9/v.mp4", 10)),
                    Answer(AnswerEntity.AnswerType.Video, new VideoAnswerContentEntity("", 0)),
                    Answer(AnswerEntity.AnswerType.Text, null),
                }
            }.Build();
            // The application model is built from an entity plus four null arguments; its
            // candidate and filled requisites are set on the following lines rather than through
            // the constructor.
            var application = new ApplicationModel(new ApplicationEntity.Builder
            {
                Id = 5,
                FirstName = "John",
                LastName = "Smith",
                Campaign = new CampaignEntity.Builder { Id = 2, Name = "Sales", Criterions = new List<CriterionEntity> { criterion } }.Build(),
                Candidate = candidate,
                Recruiter = recruiter.Entity,
                Evaluable = true,
                Comments = new List<CommentEntity>(),
                Opinions = new List<OpinionEntity>(),
                Requisites = new List<RequisiteEntity>(),
            }.Build(), null, null, null, null);
            application.Candidate.Fill(candidate);
            application.FilledRequisites = new List<RequisiteEntity>();
            var queue = new CandidateCacheQueue();
            var details = new CandidateDetailsViewModel(application, queue, navigation);
            var masterPage = new CandidateMasterPage(recruiter);
            // Init is called before the master's binding context is read and cast to the list view
            // model.
            masterPage.Init();
            var list = (CandidateListViewModel)masterPage.Master.BindingContext;
            // One AnswerViewModel per candidate answer, in the same order as the answers list.
            var answers = application.Candidate.Answers.Select(answer => new AnswerViewModel(answer, navigation)).ToList();
            var evaluationPanel = details.EvaluationPanelViewModel;
            // Update runs on the evaluation panel model before the panel view is bound, so the
            // evaluation texts checked later come from this model.
            evaluationPanel.Update();

            var views = new List<Element>
            {
                masterPage,
                new LoginPage(app.ConfigManager),
                new MenuContentPage { BindingContext = new MenuViewModel(list, recruiter, navigation) },
                new SettingsPage(),
                new CandidateDetailsContentView { BindingContext = details },
                new CandidateListItemContentView { BindingContext = new CandidateItemListViewModel(application, queue, navigation) },
                new SearchContentView { BindingContext = new SearchViewModel(masterPage, recruiter, queue, navigation) },
                new BulletinContentView { BindingContext = new BulletinViewModel(new BulletinEntity.Builder { Id = 1, Title = "News" }.Build(), navigation) },
                new CommentPanelContentView { BindingContext = details.CommentPanelViewModel },
                new EditionCommentPanelContentView { BindingContext = details.CommentPanelViewModel },
                new EvaluationPanelContentView { BindingContext = evaluationPanel },
                new FolderPanelContentView { BindingContext = details.FolderPanelViewModel },
                new RequisiteListContentView { BindingContext = new RequisiteListViewModel(details, navigation) },
                new UnavailableVideoAnswerView { BindingContext = answers[4].AnswerContent },
            };
            // An AnswerView is added for every answer, seven in all, after the fixed views.
            views.AddRange(answers.Select(answer => new AnswerView { BindingContext = answer }));

            foreach (var view in views)
            {
                // Pages are checked through Content and cells through View; any other element is
                // cast to ContentView, which throws if it is neither.
                Assert.NotNull(view is ContentPage page ? page.Content : view is ViewCell cell ? cell.View : ((ContentView)view).Content);
            }
            // Expected view per answer in order: an empty video path gives NoVideoAnswerView and a
            // text answer with null content gives EmptyTextAnswerView.
            Assert.Equal(new[] { typeof(TextAnswerView), typeof(DateAnswerView), typeof(SimpleChoiceAnswerView), typeof(MultipleChoiceAnswerView), typeof(VideoAnswerView), typeof(NoVideoAnswerView), typeof(EmptyTextAnswerView) },
                views.OfType<AnswerView>().Select(view => view.FindAnswerContent().GetType()));
            var evaluationTexts = Texts(views.OfType<EvaluationPanelContentView>().Single());
            // The logged-in recruiter's evaluation shows the full name, the criterion appears in
            // capitals and the other recruiter's evaluation shows as two letters.
            Assert.Contains("Jane Doe", evaluationTexts);
            Assert.Contains("MOTIVATION", evaluationTexts);
            Assert.Contains("PM", evaluationTexts);
            Assert.Contains("John Smith", Texts(views.OfType<CandidateDetailsContentView>().Single()));

            // Sending a comment empties the editor.
            var commentPanel = views.OfType<CommentPanelContentView>().Single();
            // The comment panel must hold exactly one ExtendedEditor, or Single throws.
            var editor = Descendants(commentPanel).OfType<ExtendedEditor>().Single();
            editor.Text = "Good profile";
            details.CommentPanelViewModel.AddNewCommentCommand.Execute(null);
            Assert.Equal("", editor.Text);

            // The list retries its fetch while a recruiter is logged in: this one must not outlive the test.
            CurrentUserService.Instance.ForceLogout();
        }

        /// <summary>
        /// Static counter shared by every Answer call, so each built answer gets a different Id: 1,
        /// 2, 3 and so on within one process.
        /// </summary>
        private static int _answerId;

        private static AnswerEntity Answer(AnswerEntity.AnswerType type, AnswerContentEntity content)
        {
            // All answers share the same question, so only type and content tell them apart.
            return new AnswerEntity.Builder { Id = ++_answerId, Type = type, Content = content, Question = new QuestionEntity(30, "Why?") }.Build();
        }

        private static IEnumerable<Element> Descendants(Element element)
        {
            // Depth-first, parent before children: for a layout holding a frame that holds a
            // label, the result is frame, then label; the root itself is not included.
            return ((IElementController)element).LogicalChildren.SelectMany(child => new[] { child }.Concat(Descendants(child)));
        }

        private static List<string> Texts(Element root)
        {
            // Each element gives a Label's Text, else an Entry's Placeholder, else a Button's
            // Text; elements of other types, or with null text, add nothing.
            return Descendants(root).Select(element => (element as Label)?.Text ?? (element as Entry)?.Placeholder ?? (element as Button)?.Text).Where(text => text != null).ToList();
        }
    }
}
