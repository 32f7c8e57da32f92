using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eltetec.Common.Entities;

namespace Eltetec.Common.DataAccess.Cache
{
    /// <summary>
    /// Non-generic base so cache services of different entity types can be held or passed as one
    /// type.
    /// </summary>
    public interface ICacheService
    {
    }

    /// <summary>
    /// The new() constraint lets implementations create empty entities of T when reading records
    /// back from the cache.
    /// </summary>
    public interface ICacheService<T> : ICacheService where T : Entity, new()
    {
        /// <summary>
        /// Updates the data in the cache without downloading the content again
        /// </summary>
        /// <param name="entity">The data that needs to be updated</param>
        /// <param name="pk">The entity pk</param>
        Task UpdateData(T entity, int pk = -1);

        /// <summary>
        /// Cache the data locally
        /// </summary>
        /// <param name="entity">The entity to cache</param>
        /// <param name="cancellationToken">The cancellation token to stop the operation</param>
        /// <param name="progessReporter">Handler for data download</param>
        Task CacheData(T entity, CancellationTokenSource cancellationToken = null, IProgress<DownloadBytesProgress> progessReporter = null);

        /// <summary>
        /// Remove the data from the cache
        /// </summary>
        /// <param name="entity">The entity to remove from cache</param>
        Task RemoveFromCache(T entity);

        /// <summary>
        /// Check if the cached data is up to date
        /// </summary>
        Task<bool> IsCached(T entity);

        /// <summary>
        /// Get the entity from cache
        /// </summary>
        Task<T> Get(T entity);

        /// <summary>
        /// Get the entity from cache
        /// </summary>
        /// <param name="pk">The entity pk</param>
        Task<T> Get(int pk);

        /// <summary>
        /// Get all entities of this type from cache
        /// </summary>
        Task<List<T>> GetAll();
    }
}
