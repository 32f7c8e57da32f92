// Stand-in for Xam.Plugin.Connectivity (not served here): the network state of this machine, read
// with System.Net.NetworkInformation, and a TCP probe for IsRemoteReachable.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading.Tasks;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity.Abstractions
{
    /// <summary>
    /// Three values only; the plugin's ConnectionType also has Cellular, Wimax and Bluetooth.
    /// </summary>
    public enum ConnectionType
    {
        WiFi,
        Desktop,
        Other
    }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public bool IsConnected { get; set; }
    }

    /// <summary>
    /// Fewer members than the plugin's IConnectivity, which also offers IsReachable, Bandwidths and
    /// ConnectivityTypeChanged.
    /// </summary>
    public interface IConnectivity
    {
        bool IsConnected { get; }
        IEnumerable<ConnectionType> ConnectionTypes { get; }
        Task<bool> IsRemoteReachable(string host, int port = 80, int msTimeout = 5000);
        event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
    }
}

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        private static readonly Lazy<IConnectivity> _current = new Lazy<IConnectivity>(() => new MachineConnectivity());

        /// <summary>
        /// Always true in this stub, unlike the plugin, which gives false where it has no
        /// implementation for the platform.
        /// </summary>
        public static bool IsSupported => true;

        public static IConnectivity Current => _current.Value;
    }

    /// <summary>
    /// Loopback interfaces don't count; a wireless interface is WiFi, an Ethernet one Desktop.
    /// </summary>
    internal class MachineConnectivity : IConnectivity
    {
        private bool _wasConnected;

        public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

        public MachineConnectivity()
        {
            _wasConnected = IsConnected;
            NetworkChange.NetworkAvailabilityChanged += (sender, args) => OnChange();
            NetworkChange.NetworkAddressChanged += (sender, args) => OnChange();
        }

        private static IEnumerable<NetworkInterface> ActiveInterfaces() =>
            NetworkInterface.GetAllNetworkInterfaces().Where(i => i.OperationalStatus == OperationalStatus.Up
                && i.NetworkInterfaceType != NetworkInterfaceType.Loopback);

        public bool IsConnected => ActiveInterfaces().Any();

        public IEnumerable<ConnectionType> ConnectionTypes => ActiveInterfaces().Select(i =>
            i.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 ? ConnectionType.WiFi
            : i.NetworkInterfaceType == NetworkInterfaceType.Ethernet ? ConnectionType.Desktop
            : ConnectionType.Other).Distinct().ToList();

        public async Task<bool> IsRemoteReachable(string host, int port = 80, int msTimeout = 5000)
        {
            using (var client = new TcpClient())
            {
                try
                {
                    var connect = client.ConnectAsync(host, port);
                    return await Task.WhenAny(connect, Task.Delay(msTimeout)) == connect && client.Connected;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        private void OnChange()
        {
            var connected = IsConnected;
            if (connected != _wasConnected)
            {
                _wasConnected = connected;
                ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs { IsConnected = connected });
            }
        }
    }
}
