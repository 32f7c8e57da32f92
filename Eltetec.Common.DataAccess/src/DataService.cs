/*
 * Base for data services. It keeps the provider that DataServiceProvider.RegisterService passes as
 * the single argument when it creates the service by reflection.
 */
namespace Eltetec.Common.DataAccess
{
    using System.Collections.Generic;

    public class DataService<ProviderT> : IDataService
    {
        protected ProviderT Provider;

        public DataService(ProviderT provider)
        {
            Provider = provider;
        }

        public virtual void Configure(Dictionary<string, object> data)
        {

        }
    }
}
