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
        int _loop;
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
        /// after its current delay, even when a start came in between.
        /// </summary>
        public void StartReachabilityService()
        {
            if (!ReachabilityServiceStarted)
            {
                ReachabilityServiceStarted = true;
                var loop = ++_loop;
                Task.Run(async () =>
                {
                    while (ReachabilityServiceStarted && loop == _loop)
                    {
                        try
                        {
                            await _remote.CheckReachability();
                        }
                        catch (Exception e)
                        {
                            // A failed check is logged and the polling goes on.
                            Logger.Debug(e.ToString());
                        }
                        // Polls every 10 seconds.
                        await Task.Delay(TimeSpan.FromSeconds(10));
                    }
                });
            }
        }
    }
}
