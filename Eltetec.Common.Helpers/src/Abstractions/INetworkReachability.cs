/*
 * Exposes a reachability flag, a Wi-Fi check, a change event and a method to report a new
 * reachability value.
 */
namespace Eltetec.Common.Helpers.Abstractions
{
    public interface INetworkReachability
    {
        bool IsWifiAvailable();
        event NetworkReachabilityService.NetworkReachabilityChanged NetworkReachabilityChangeHandler;
        bool IsReachable { get; }
        void NotifyNetworkReachabilityChanged(bool isReachable);
    }
}
