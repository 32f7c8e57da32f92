namespace Eltetec.Common.DataAccess
{
    using System.Collections.Generic;

    /// <summary>
    /// A service built by DataServiceProvider over one provider.
    /// </summary>
    public interface IDataService
    {
        void Configure(Dictionary<string, object> data);
    }
}
