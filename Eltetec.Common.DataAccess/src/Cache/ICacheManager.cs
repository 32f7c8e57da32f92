using System;
using System.Threading;
using System.Threading.Tasks;
using Eltetec.Common.Entities;

namespace Eltetec.Common.DataAccess.Cache
{
    /// <summary>
    /// Gives the cache service registered for an entity type. The generic methods go to that
    /// service.
    /// </summary>
    public interface ICacheManager
    {
        void RegisterAllServices();

        /// <summary>
        /// Throws KeyNotFoundException when no cache service is registered for E.
        /// </summary>
        ICacheService<E> Get<E>() where E : Entity, new();

        S Get<S, E>() where S : class, ICacheService<E> where E : Entity, new();

        Task CacheData<E>(E entity, CancellationTokenSource cancellationToken = null, IProgress<DownloadBytesProgress> progressReporter = null) where E : Entity, new();

        Task RemoveFromCache<E>(E entity) where E : Entity, new();

        Task<E> GetCached<E>(E entity) where E : Entity, new();
    }
}
