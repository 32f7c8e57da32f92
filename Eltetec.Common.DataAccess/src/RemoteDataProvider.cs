/*
 * Abstract base for remote providers. Subclasses implement CheckReachability and call
 * OnConnectionChanged, which raises ConnectionChanged with the current IsConnected value.
 * RemoteReachabilityService forwards that event.
 */
namespace Eltetec.Common.DataAccess
{
    using System;
    using System.Threading.Tasks;

    public abstract class RemoteDataProvider : DataProvider
    {
        public RemoteDataProvider()
        {
        }

        public abstract Task<bool> CheckReachability();

        public event EventHandler<bool> ConnectionChanged;
        protected void OnConnectionChanged()
        {
            if(ConnectionChanged!=null)
            {
                ConnectionChanged(this,IsConnected);
            }
        }
    }
}
