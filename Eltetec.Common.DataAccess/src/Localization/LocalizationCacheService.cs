using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Eltetec.Common.DataAccess.Cache;
using Eltetec.Common.DataAccess.Providers;
using Eltetec.Common.Entities;
using Eltetec.Common.Helpers.File;
using Newtonsoft.Json;

namespace Eltetec.Common.DataAccess.Localization
{
    /// <summary>
    /// Keeps the last fetched translation of each language as a flat JSON file in the application
    /// folder, where LocalizationFileService reads it. Only caching is used.
    /// </summary>
    [CacheAccessService(typeof(LocalizationEntity))]
    public class LocalizationCacheService : ICacheService<LocalizationEntity>
    {
        /// <summary>
        /// The provider selects this service for the CacheManager; it only reads, so the file is
        /// written here.
        /// </summary>
        public LocalizationCacheService(XMLFileProvider provider)
        {
        }

        internal static string GetPath(string language)
        {
            return FileManagement.GetApplicationPath(Path.Combine("Localization", language + ".json"));
        }

        public async Task CacheData(LocalizationEntity entity, CancellationTokenSource cancellationToken = null, IProgress<DownloadBytesProgress> progessReporter = null)
        {
            using (var writer = new StreamWriter(FileManagement.Create(GetPath(entity.Language))))
            {
                await writer.WriteAsync(JsonConvert.SerializeObject(entity.Keys));
            }
        }

        public Task UpdateData(LocalizationEntity entity, int pk = -1)
        {
            throw new NotImplementedException();
        }

        public Task RemoveFromCache(LocalizationEntity entity)
        {
            throw new NotImplementedException();
        }

        public Task<bool> IsCached(LocalizationEntity entity)
        {
            throw new NotImplementedException();
        }

        public Task<LocalizationEntity> Get(LocalizationEntity entity)
        {
            throw new NotImplementedException();
        }

        public Task<LocalizationEntity> Get(int pk)
        {
            throw new NotImplementedException();
        }

        public Task<List<LocalizationEntity>> GetAll()
        {
            throw new NotImplementedException();
        }
    }
}
