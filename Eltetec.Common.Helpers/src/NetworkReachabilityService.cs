/*
 * Registered with DependencyService. It reports Wi-Fi availability from the connectivity plugin
 * and keeps a reachability flag that other code updates and that raises an event when it changes.
 */
using Eltetec.Common.Helpers.Abstractions;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using System.Linq;

[assembly: Xamarin.Forms.Dependency(typeof(Eltetec.Common.Helpers.NetworkReachabilityService))]

namespace Eltetec.Common.Helpers
{
    public class NetworkReachabilityService : INetworkReachability
    {
        public static void Init()
        {
        }

        public bool IsWifiAvailable()
        {
            // When the connectivity plugin is unsupported, the method answers true instead of
            // failing.
            if (!CrossConnectivity.IsSupported)
            {
                return true;
            }

            if (CrossConnectivity.Current.ConnectionTypes.Contains(ConnectionType.WiFi))
            {
                return true;
            }

            return false;
        }

        public bool IsReachable { get; protected set; } = true;
        public event NetworkReachabilityChanged NetworkReachabilityChangeHandler;

        public void NotifyNetworkReachabilityChanged(bool isReachable)
        {
            // Repeated reports of the same state are ignored: starting from true, a report of
            // false raises the event once, and a second false does nothing.
            if (IsReachable != isReachable)
            {
                IsReachable = isReachable;
                NetworkReachabilityChangeHandler?.Invoke(IsReachable);
            }
        }

        public delegate void NetworkReachabilityChanged(bool isReachable);
    }
}
