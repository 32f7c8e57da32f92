/*
 * Extends the application cache with a separate details level: callers can check whether an
 * application's details are cached and cache them, optionally with cancellation and byte-progress
 * reporting.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Eltetec.Common.DataAccess;
using Eltetec.Common.DataAccess.Cache;
using Eltetec.Recruiter.Entities;

namespace Eltetec.Recruiter.DataAccess
{
    public interface IApplicationCacheService : ICacheService<ApplicationEntity>
    {
        public Task<bool> IsDetailsCached(ApplicationEntity entity);
        public Task CacheDetails(ApplicationEntity entity,
            CancellationTokenSource cancellationToken = null, IProgress<DownloadBytesProgress> progessReporter = null);
    }
}
