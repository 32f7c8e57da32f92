/*
 * Generic cache for entities of type T, backed by the SQLite provider. Entities become DTOs
 * through a static FromEntity method, called by reflection on the DTO type given to the
 * constructor. Reads go through the generic DTO type D and convert back with ToEntity. Primary
 * keys for lookups come from the DTO's GetPrimaryKey.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Eltetec.Common.DataAccess;
using Eltetec.Common.DataAccess.Cache;
using Eltetec.Common.DataAccess.Providers.SQLite.DTO;
using Eltetec.Common.Entities;

namespace Eltetec.Common.DataAccess.Providers.SQLite.CacheService
{
    public class SQLiteCacheService<T, D> : DataService<SQLiteDataProvider>, ICacheService<T>
    where T : Entity, new()
    where D : DataTransferObject<T>, new()
    {
        
        private Type DTOType;

        public SQLiteCacheService(SQLiteDataProvider provider, Type type) : base(provider)
        {
            DTOType = type;
        }
        
        public virtual async Task CacheData(T entity, CancellationTokenSource cancellationToken = null, IProgress<DownloadBytesProgress> progessReporter = null)
        {
            // Writes happen only when the configured type derives from DataTransferObject<T>;
            // otherwise the call completes without storing anything.
            if (DTOType.IsSubclassOf(typeof(DataTransferObject<T>)))
            {
                var DTO = DTOType.GetMethod("FromEntity").Invoke(null, new object[] { entity }) as DataTransferObject<T>;
                await Provider.InsertOrUpdate<object>(DTO);
            }
        }

        public virtual async Task<T> Get(T entity)
        {
            var DTO = DTOType.GetMethod("FromEntity").Invoke(null, new object[] { entity }) as DataTransferObject<T>;
            return (await Provider.Find<D>(DTO.GetPrimaryKey())).ToEntity();
        }
        
        public virtual async Task<T> Get(int pk)
        {
            return (await Provider.Find<D>(pk)).ToEntity();
        }

        public async Task<List<T>> GetAll()
        {
            return (await Provider.GetAll<D>()).Select(dto => dto.ToEntity()).ToList();
        }

        public virtual async Task<bool> IsCached(T entity)
        {
            var DTO = DTOType.GetRuntimeMethod("FromEntity", new[] { typeof(T) }).Invoke(null, new object[] { entity }) as DataTransferObject<T>;
            // Find returns null both for a missing row and after a logged failure, so either case
            // reads as not cached.
            return (await Provider.Find<D>(DTO.GetPrimaryKey()) == null) ? false : true;
        }
        public virtual async Task RemoveFromCache(T entity)
        {
            if (typeof(DataTransferObject<T>).GetTypeInfo().IsAssignableFrom(DTOType.GetTypeInfo()))
            {
                var DTO = DTOType.GetRuntimeMethod("FromEntity", new[] { typeof(T) }).Invoke(null, new object[] { entity }) as DataTransferObject<T>;
                await Provider.Delete<object>(DTO);
            }
        }

        /// <summary>
        /// Delegates to CacheData, so the row that gets replaced is chosen by the key inside the
        /// entity's DTO.
        /// </summary>
        public virtual async Task UpdateData(T entity, int pk = -1)
        {
            await CacheData(entity);
        }
    }
}
