// The stand-in for MainActivity.OnCreate on this machine: installs the platform services, then
// the device services, in the order the Android activity does, then starts the real App. The
// tests use the same setup.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using Eltetec.Common.Helpers.Abstractions;
using Eltetec.Common.Helpers.PhoneDialer;
using Eltetec.Common.Presentation.Components;
using Eltetec.Common.Helpers;
using Eltetec.Common.Business.Localization;
using Eltetec.Recruiter.Presentation;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace AndroidHost
{
    public class Host
    {
        public MainThread MainThread { get; private set; }
        public HostPlatformServices Platform { get; private set; }
        public App App { get; private set; }

        /// <summary>
        /// Forms' Android platform and the device's services. Application.Properties are kept in
        /// propertiesPath, and the app's own files (database, cache) in its folder; Logger's output
        /// goes to logPath when one is given.
        /// </summary>
        public static Host Setup(string propertiesPath, bool tablet = false, string logPath = null)
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.GetDirectoryName(Path.GetFullPath(propertiesPath)));
            // A phone always has a language; where this machine has none (invariant), it is en-GB.
            if (string.IsNullOrEmpty(CultureInfo.CurrentUICulture.Name))
                CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("en-GB");
            if (logPath != null)
            {
                Trace.Listeners.Add(new TextWriterTraceListener(logPath));
                Trace.AutoFlush = true;
            }
            var host = new Host { MainThread = new MainThread() };
            host.Platform = new HostPlatformServices(host.MainThread);
            Device.PlatformServices = host.Platform;
            Device.Info = new HostDeviceInfo();
            Device.SetIdiom(tablet ? TargetIdiom.Tablet : TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, HostSystemResources>();
            DependencyService.RegisterSingleton<IDeserializer>(new FilePropertiesStore(propertiesPath));
            // A new device starts a new process: the shared services that the app's pages listen
            // to (network state, translations) start afresh.
            DependencyService.RegisterSingleton<INetworkReachability>(new NetworkReachabilityService());
            DependencyService.RegisterSingleton<ILocalizationManager>(new LocalizationManager());

            DependencyService.Register<IConstants, HostConstants>();
            DependencyService.Register<IVersionService, HostVersionService>();
            DependencyService.Register<IDensityHelper, HostDensityHelper>();
            DependencyService.Register<IPhoneDialer, HostPhoneDialer>();
            DependencyService.Register<IDocumentPresenter, HostDocumentPresenter>();
            DependencyService.Register<IOrientationController, HostOrientationController>();
            return host;
        }

        /// <summary>
        /// What OnCreate does after its registrations: crash reports, the App, an app link that
        /// started the activity, then the start (run this on the main thread).
        /// </summary>
        public App StartApp(string link = null)
        {
            DependencyService.Get<ICrashReportService>().Initialize();
            App = new App();
            App.DescendantAdded += (sender, args) => Render(args.Element);
            Render(App.MainPage);
            foreach (var element in App.MainPage.Descendants())
                Render(element);
            App.PropertyChanged += (sender, args) =>
            {
                // A new main page (the login page again, say) is rendered as a whole, as at start:
                // setting it raises no DescendantAdded.
                if (args.PropertyName == nameof(Application.MainPage))
                {
                    Render(App.MainPage);
                    foreach (var element in App.MainPage.Descendants())
                        Render(element);
                    App.MainPage.SendAppearing();
                }
            };
            if (link != null)
                App.SendOnAppLinkRequestReceived(new Uri(link));
            App.SendStart();
            App.MainPage.SendAppearing();
            return App;
        }

        /// <summary>
        /// What a renderer does for each element it shows: the element counts as on the platform
        /// (a page then shows its alerts), and a video view gets its controller.
        /// </summary>
        private static void Render(Element element)
        {
            if (element is VisualElement visual)
                visual.IsPlatformEnabled = true;
            if (element is VideoView video)
                HostVideoController.Attach(video);
        }
    }
}
