/*
 * Checks the shared helper services one at a time: image lookup by screen density, files under the
 * application folder, size conversion, the ordered task queue, region switching and network
 * reachability. xUnit builds a new instance for every test, so the constructor sets up the host
 * with its own properties file and installs a bare Application before each test runs. Some helpers
 * keep static state, such as the density flag and the cached size ratio, so each test sets the
 * value it reads instead of relying on an earlier test.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using AndroidHost;
using Eltetec.Common.Helpers;
using Eltetec.Common.Helpers.Abstractions;
using Eltetec.Common.Helpers.File;
using Xamarin.Forms;
using Xunit;
using Region = Eltetec.Common.Helpers.Abstractions.Region;

namespace Eltetec.Recruiter.Tests.Helpers
{
    /// <summary>
    /// The 004 rules the screens and the data layer rest on, with the services registered as the host registers them.
    /// </summary>
    public class HelpersTests
    {
        /// <summary>
        /// An empty Application subclass, there only so that Application.Current can hold a real
        /// instance.
        /// </summary>
        private class ResourceApp : Application
        {
        }

        public HelpersTests()
        {
            // A new folder for each test instance keeps one test's properties file from leaking
            // into the next.
            Host.Setup(Path.Combine(Domain.DomainApp.NewFolder(), "properties.json"));
            Application.Current = new ResourceApp();
        }

        [Theory]
        [InlineData(true, "icon.png", "icon-hd.png")]
        [InlineData(false, "icon.png", "icon.png")]
        [InlineData(true, "flat.png", "flat.png")]
        public void ImageResourcePrefersTheHighDensityVariantOnlyOnAHighDensityScreen(bool highDensity, string asked, string expected)
        {
            // The density flag is static, so every case sets it before the lookup.
            HostDensityHelper.HighDensity = highDensity;

            // Example: icon.png on a high-density screen returns the embedded icon-hd.png.
            // flat.png has no such variant, so the plain file comes back even on a high-density
            // screen.
            var source = (StreamImageSource)ResourceHandler.GetImageSourceFromResource(asked);

            Assert.NotNull(source);
            // The resource name is the test assembly's images prefix followed by the file name.
            Assert.Equal("Eltetec.Recruiter.Tests.Resources.Images." + expected, ResourceHandler.PrefixImageString(expected));
            // The test compares the contents rather than the source object, which proves which
            // embedded file the returned stream reads.
            using (var stream = source.Stream(default).Result)
            using (var expectedStream = typeof(HelpersTests).Assembly.GetManifestResourceStream(ResourceHandler.PrefixImageString(expected)))
                Assert.Equal(new StreamReader(expectedStream).ReadToEnd(), new StreamReader(stream).ReadToEnd());
        }

        [Fact]
        public void MissingImageGivesNull()
        {
            HostDensityHelper.HighDensity = true;

            // An unknown name yields null instead of throwing, and the existence check takes the
            // name relative to the resource prefix.
            Assert.Null(ResourceHandler.GetImageSourceFromResource("missing.png"));
            Assert.False(ResourceHandler.ResourceFileExists("Images.missing.png"));
        }

        [Fact]
        public void FilePathsLieInTheApplicationFolderAndCreateMakesTheirFolders()
        {
            // A fresh GUID folder means Create has to make the missing directories itself.
            var path = FileManagement.GetApplicationPath(Path.Combine("requisites-test", Guid.NewGuid().ToString(), "CV.Final.PDF"));

            Assert.StartsWith(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), path);
            // The extension comes without its dot and in lower case unless false is passed; a name
            // with no dot gives an empty string.
            Assert.Equal("pdf", FileManagement.GetExtension(path));
            Assert.Equal("PDF", FileManagement.GetExtension(path, false));
            Assert.Equal(string.Empty, FileManagement.GetExtension("README"));
            using (var stream = FileManagement.Create(path))
                stream.WriteByte(1);
            Assert.True(FileManagement.Exists(path));
            // One written byte gives a size of 1, so the data reached the file once the stream was
            // disposed.
            Assert.Equal(1, FileManagement.GetFileSize(path));
            FileManagement.Delete(path);
            Assert.False(FileManagement.Exists(path));
            // An empty path reports false.
            Assert.False(FileManagement.Exists(""));
        }

        [Fact]
        public void CreateTakesABareFileName()
        {
            // A bare name with no folder is still resolved and created, and the GUID keeps
            // separate runs apart.
            var name = Guid.NewGuid() + ".tmp";
            using (FileManagement.Create(name))
            {
            }
            Assert.True(FileManagement.Exists(name));
            FileManagement.Delete(name);
        }

        [Fact]
        public void AdaptativeSizeWithAFractionConvertsToIntAsToDouble()
        {
            // The ratio a screen would give, cached as after a first conversion.
            typeof(AdaptativeSizeService).GetField("_lastFinalRatio", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 2.0);

            // The test expects 13 with the ratio at 2.0. That lies between 12, which dropping the
            // fraction first would give (6 × 2), and 13.5 (6.75 × 2).
            int size = new AdaptativeValue("6.75");

            Assert.Equal(13, size);
        }

        [Fact]
        public async Task QueuedTaskWaitsForEveryEarlierOneEvenWhileTheseWait()
        {
            var queue = new TaskQueue();
            var first = new TaskCompletionSource<bool>();
            var second = new TaskCompletionSource<bool>();
            // Each queued task completes only after its own task and every task queued before it.
            var firstQueued = queue.Queue(first.Task);
            var secondQueued = queue.Queue(second.Task);
            var thirdQueued = queue.Queue(Task.CompletedTask);

            first.SetResult(true);
            // Within the 300 ms wait the third must stay pending, even though its own task is
            // already done, because the second is still incomplete.
            await Task.WhenAny(thirdQueued, Task.Delay(300));
            Assert.False(thirdQueued.IsCompleted);

            second.SetResult(true);
            // Completing the second releases everything still waiting behind it.
            await Task.WhenAll(firstQueued, secondQueued, thirdQueued);
        }

        [Fact]
        public async Task RegionSwitchMadeBeforeTheLastIsConfirmedEndsWithIt()
        {
            var regions = new RegionService();
            regions.RegionChangedHandler += (sender, region) => { };
            // Two switches are pending at once. Confirming only the later region must complete the
            // later switch and also release the earlier one, which must finish within a second.
            var first = regions.SwitchRegion(Region.US);
            var second = regions.SwitchRegion(Region.EU);

            regions.OnRegionChanged(Region.EU);

            await second;
            Assert.Same(first, await Task.WhenAny(first, Task.Delay(1000)));
            Assert.Equal(Region.EU, regions.CurrentRegion);
        }

        [Fact]
        public void ReachabilityIsOneSharedServiceThatSignalsOnlyChanges()
        {
            // A fresh instance: other tests' reachability polls may still notify the shared one.
            var reachability = new NetworkReachabilityService();
            var changes = 0;
            NetworkReachabilityService.NetworkReachabilityChanged handler = reachable => changes++;
            reachability.NetworkReachabilityChangeHandler += handler;

            // The first false differs from the fresh instance's starting state and is signalled.
            // The repeated false is not signalled, so the handler runs once.
            reachability.NotifyNetworkReachabilityChanged(false);
            reachability.NotifyNetworkReachabilityChanged(false);

            // DependencyService hands out the same registered instance on every call.
            Assert.Same(DependencyService.Get<INetworkReachability>(), DependencyService.Get<INetworkReachability>());
            Assert.False(reachability.IsReachable);
            Assert.Equal(1, changes);
        }
    }
}
