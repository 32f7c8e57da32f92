/*
 * Abstract base for data services, handing the provider straight to DataService.
 */
namespace Eltetec.Common.DataAccess
{
    public abstract class LocalService<T> : DataService<T>
    {
        public LocalService(T provider) : base(provider)
        {
        }
    }
}
