namespace Eltetec.Common.DataAccess
{
    using System;
    using System.Threading.Tasks;
    using System.Net.NetworkInformation;
    using Eltetec.Common.Helpers;

    public interface IRemoteReachabilityService
    {
        event EventHandler<bool> ConnectionChanged;
        void StartReachabilityService();
        void StopReachabilityService();
    }

    /// <summary>
    /// Forwards the provider's connection events and polls reachability in a background loop.
    /// </summary>
    public class RemoteReachabilityService : IRemoteReachabilityService
    {
        bool ReachabilityServiceStarted;
        RemoteDataProvider _remote;

        public RemoteReachabilityService(RemoteDataProvider remote)
        {
            _remote = remote;
            _remote.ConnectionChanged += OnConnectionChanged;
        }

        public event EventHandler<bool> ConnectionChanged;
        void OnConnectionChanged(object sender, bool e)
        {
            ConnectionChanged?.Invoke(sender, e);
        }

        public void StopReachabilityService()
        {
            ReachabilityServiceStarted = false;
        }

        /// <summary>
        /// The started flag prevents a second loop from starting. After a stop, the old loop ends
        /// after its current delay.
        /// </summary>
        public void StartReachabilityService()
        {
            if (!ReachabilityServiceStarted)
            {
                ReachabilityServiceStarted = true;
                Task.Run(async () =>
                {
                    while (ReachabilityServiceStarted)
                    {
                        await _remote.CheckReachability();
                        // Polls every 10 seconds. If CheckReachability throws, the loop ends and
                        // nothing observes the error.
                        await Task.Delay(TimeSpan.FromSeconds(10));
                    }
                });
            }
        }
    }
}
