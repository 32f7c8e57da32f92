// The stand-in for MainActivity.OnCreate on this machine: installs the platform services, then
// the device services, in the order the Android activity does. The tests use the same setup.
using System;
using System.IO;
using Eltetec.Common.Helpers;
using Eltetec.Common.Helpers.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace AndroidHost
{
    public class Host
    {
        public MainThread MainThread { get; private set; }
        public HostPlatformServices Platform { get; private set; }

        /// <summary>
        /// Forms' Android platform and the device's services. Application.Properties are kept in
        /// propertiesPath.
        /// </summary>
        public static Host Setup(string propertiesPath, bool tablet = false)
        {
            var host = new Host { MainThread = new MainThread() };
            host.Platform = new HostPlatformServices(host.MainThread);
            Device.PlatformServices = host.Platform;
            Device.Info = new HostDeviceInfo();
            Device.SetIdiom(tablet ? TargetIdiom.Tablet : TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, HostSystemResources>();
            DependencyService.RegisterSingleton<IDeserializer>(new FilePropertiesStore(propertiesPath));

            DependencyService.Register<IVersionService, HostVersionService>();
            DependencyService.Register<IDensityHelper, HostDensityHelper>();
            return host;
        }
    }
}
