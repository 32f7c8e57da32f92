/*
 * Gives commands a data service looked up by runtime type and a cache service per entity type.
 */
using Eltetec.Common.Entities;

namespace Eltetec.Common.DataAccess.Commands
{
    public interface IDataCommandContext
    {
        IDataService GetDataService(System.Type t);

        Cache.ICacheService<E> GetCacheService<E>()
            where E : Entity, new();
    }
}
