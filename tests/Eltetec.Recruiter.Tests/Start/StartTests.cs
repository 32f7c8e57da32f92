using System.Linq;
using Eltetec.Recruiter.Tests.Jobs;
using Xunit;

namespace Eltetec.Recruiter.Tests.Start
{
    /// <summary>
    /// The program as README starts it: the host's setup, the stand-in server, the real App.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void LoginFromTheLoginPageShowsTheSeededCandidates()
        {
            using var app = new JobApp();
            app.Start();

            var list = app.Login();

            var names = app.OnMain(() => list.Candidates.Select(c => c.FullName).ToArray());
            Assert.Contains("Inès Lambert", names);
            Assert.Equal(10, names.Length);
        }
    }
}
