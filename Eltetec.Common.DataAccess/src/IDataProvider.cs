/*
 * Contract for a data provider that receives its settings as one map of named values.
 */
namespace Eltetec.Common.DataAccess
{
    using System.Collections.Generic;

    public interface IDataProvider
    {
        void Configure(Dictionary<string, object> config);
    }
}
