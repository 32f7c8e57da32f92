using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AndroidHost;
using Eltetec.Recruiter.Presentation.Pages;
using Eltetec.Recruiter.Presentation.ViewModels;
using RecruitingApi;
using Xamarin.Forms;
using Xunit;

namespace Eltetec.Recruiter.Tests.Start
{
    /// <summary>
    /// The program as README starts it: the host's setup, the stand-in server, the real App.
    /// </summary>
    public class StartTests : IDisposable
    {
        private readonly RecruitingHost _server = RecruitingServer.Start();
        private readonly string _device = Path.Combine(Path.GetTempPath(), "recruiter-start-" + Guid.NewGuid());

        public StartTests()
        {
            Directory.CreateDirectory(_device);
            Environment.SetEnvironmentVariable("RECRUITER_API_URL", _server.BaseUrl);
            Environment.SetEnvironmentVariable("RECRUITER_CONFIG_URL", _server.ConfigUrl);
            Environment.SetEnvironmentVariable("RECRUITER_TRANSLATION_URL", _server.TranslationUrl);
        }

        public void Dispose()
        {
            // The candidate list keeps polling while a recruiter is logged in: stop it with the test.
            Eltetec.Recruiter.Business.Service.CurrentUserService.Instance.ForceLogout();
            _server.Dispose();
        }

        private static T OnMain<T>(Host host, Func<T> read) => host.MainThread.Invoke(() => Task.FromResult(read())).Result;

        [Fact]
        public void LoginFromTheLoginPageShowsTheSeededCandidates()
        {
            var host = Host.Setup(Path.Combine(_device, "properties.json"));
            host.MainThread.Invoke(() => host.StartApp()).Wait();
            // The login page is built again once the translations have loaded: wait for the one that accepts a login.
            LoginViewModel login = null;
            Assert.True(SpinWait.SpinUntil(() => OnMain(host, () => (login = Screen.TopPage().BindingContext as LoginViewModel)?.TryToLoginCommand.CanExecute(null) == true), TimeSpan.FromSeconds(10)));

            host.MainThread.Invoke(() =>
            {
                login.Email = "alice@client.example";
                login.Password = "alice-pass";
                login.TryToLoginCommand.Execute(null);
            }).Wait();

            var names = new string[0];
            Assert.True(SpinWait.SpinUntil(() => (names = OnMain(host, () => ((Screen.TopPage() as CandidateMasterPage)?.Master?.BindingContext as CandidateListViewModel)?.Candidates.Select(c => c.FullName).ToArray())) is { Length: > 0 }, TimeSpan.FromSeconds(20)));
            Assert.Contains("Inès Lambert", names);
            Assert.Equal(10, names.Length);
        }
    }
}
