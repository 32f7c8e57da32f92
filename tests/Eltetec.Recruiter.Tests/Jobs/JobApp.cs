using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AndroidHost;
using Eltetec.Recruiter.Business.Service;
using Eltetec.Recruiter.Presentation.Pages;
using Eltetec.Recruiter.Presentation.ViewModels;
using RecruitingApi;
using Xamarin.Forms;
using Xunit;

namespace Eltetec.Recruiter.Tests.Jobs
{
    /// <summary>
    /// The program as README starts it, for the job tests: the stand-in server, the host's setup
    /// on one device folder, the real App. Starting again on the same folder is a restart.
    /// </summary>
    public class JobApp : IDisposable
    {
        public RecruitingHost Server { get; } = RecruitingServer.Start();
        public string Device { get; } = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "recruiter-job-" + Guid.NewGuid())).FullName;
        public Host Host { get; private set; }
        public Screen Screen { get; private set; }

        public JobApp()
        {
            Environment.SetEnvironmentVariable("RECRUITER_API_URL", Server.BaseUrl);
            Environment.SetEnvironmentVariable("RECRUITER_CONFIG_URL", Server.ConfigUrl);
            Environment.SetEnvironmentVariable("RECRUITER_TRANSLATION_URL", Server.TranslationUrl);
        }

        public void Start(string link = null, bool tablet = false)
        {
            Host = Host.Setup(Path.Combine(Device, "properties.json"), tablet, Path.Combine(Device, "app.log"));
            Screen = new Screen();
            Host.MainThread.Invoke(() => Host.StartApp(link)).Wait();
        }

        public T OnMain<T>(Func<T> read) => Host.MainThread.Invoke(() => Task.FromResult(read())).Result;

        public void OnMain(Action action) => Host.MainThread.Invoke(action).Wait();

        /// <summary>
        /// The screen as the host prints it.
        /// </summary>
        public string Render() => OnMain(() => Screen.Render());

        /// <summary>
        /// Waits until the condition, read on the main thread, holds; fails the test after the timeout.
        /// </summary>
        public void WaitFor(Func<bool> condition, int seconds = 20)
        {
            Assert.True(SpinWait.SpinUntil(() => OnMain(condition), TimeSpan.FromSeconds(seconds)), "timed out");
        }

        /// <summary>
        /// The login page once it accepts a login: the page is built again once the translations
        /// have loaded, and a login on the first one would be lost with it.
        /// </summary>
        public LoginViewModel LoginPage()
        {
            WaitFor(() => Presentation.App.Current.LocalizationManager.IsLoaded, 10);
            Thread.Sleep(500);
            LoginViewModel login = null;
            WaitFor(() => (login = Screen.TopPage().BindingContext as LoginViewModel)?.TryToLoginCommand.CanExecute(null) == true, 10);
            return login;
        }

        /// <summary>
        /// Logs in through the login page and returns the candidate list once it shows candidates.
        /// </summary>
        public CandidateListViewModel Login(string email = "alice@client.example", string password = "alice-pass")
        {
            var login = LoginPage();
            OnMain(() =>
            {
                login.Email = email;
                login.Password = password;
                login.TryToLoginCommand.Execute(null);
            });
            CandidateListViewModel list = null;
            // The list page is the first of the menu's detail, whatever an app link opened over it.
#pragma warning disable CS0618 // the app's pages are MasterDetailPages
            WaitFor(() => (list = (((Xamarin.Forms.Application.Current.MainPage as NavigationPage)?.CurrentPage as MasterDetailPage)?.Detail.Navigation.NavigationStack.FirstOrDefault() as CandidateMasterPage)?.Master?.BindingContext as CandidateListViewModel)?.Candidates.Count > 0);
#pragma warning restore CS0618
            return list;
        }

        public void Dispose()
        {
            // The candidate list keeps polling while a recruiter is logged in, and the app its server:
            // stop both with the test (in the background the app stops its reachability poll).
            CurrentUserService.Instance.ForceLogout();
            if (Host != null)
                OnMain(() => Host.App.SendSleep());
            Server.Dispose();
        }
    }
}
