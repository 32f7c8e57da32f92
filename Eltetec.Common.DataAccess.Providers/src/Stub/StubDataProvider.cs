using System.Threading.Tasks;

namespace Eltetec.Common.DataAccess.Providers.Stub
{
    /// <summary>
    /// Remote provider of the stub services, which answer without any server: always reachable.
    /// </summary>
    public class StubDataProvider : RemoteDataProvider
    {
        public StubDataProvider()
        {
        }

        public override Task<bool> CheckReachability()
        {
            return Task.FromResult(true);
        }
    }
}
