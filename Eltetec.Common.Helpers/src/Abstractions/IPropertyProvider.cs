/*
 * Declares a string-keyed object store with get, contains, set and remove operations, plus an
 * asynchronous SaveAsync.
 */
using System.Threading.Tasks;

namespace Eltetec.Common.Helpers.Abstractions
{
    public interface IPropertyProvider
    {
        object GetObject(string key);

        bool ContainsKey(string key);

        void SetObject(string key, object value);

        void RemoveKey(string key);

        Task SaveAsync();
    }
}
