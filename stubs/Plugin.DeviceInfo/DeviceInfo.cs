// Stand-in for Xam.Plugin.DeviceInfo (not served here): this machine's own details.
using System;
using System.Runtime.InteropServices;

namespace Plugin.DeviceInfo
{
    public class DeviceInfoImplementation
    {
        /// <summary>
        /// Gives a new random Id on every run, unlike the plugin, whose Android Id stays the same
        /// across launches.
        /// </summary>
        public string Id { get; } = Guid.NewGuid().ToString();
        public string Model => RuntimeInformation.OSArchitecture.ToString();
        public string Manufacturer => RuntimeInformation.OSDescription;
        public string DeviceName => Environment.MachineName;
        public string Version => Environment.OSVersion.Version.ToString();
    }

    public static class CrossDeviceInfo
    {
        public static DeviceInfoImplementation Current { get; } = new DeviceInfoImplementation();
    }
}
