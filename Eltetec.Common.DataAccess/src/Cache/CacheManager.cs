using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Eltetec.Common.Entities;

namespace Eltetec.Common.DataAccess.Cache
{
    /// <summary>
    /// Builds the [CacheAccessService] classes of this assembly and of the given one, each with
    /// the local provider its constructor takes, and keys them by the attribute's type.
    /// </summary>
    public class CacheManager : ICacheManager
    {
        private Dictionary<Type, object> _services = new Dictionary<Type, object>();
        private Assembly _cacheServiceAssembly;
        private IList<LocalDataProvider> _providers;

        public CacheManager(Assembly cacheServiceAssembly, IList<LocalDataProvider> providers)
        {
            _cacheServiceAssembly = cacheServiceAssembly;
            _providers = providers;
        }

        /// <summary>
        /// This library's assembly is scanned first. The first registration for a key is kept, so
        /// repeated calls are harmless.
        /// </summary>
        public void RegisterAllServices()
        {
            RegisterAllServices(GetType().Assembly);
            RegisterAllServices(_cacheServiceAssembly);
        }

        private void RegisterAllServices(Assembly assembly)
        {
            foreach (var type in assembly.DefinedTypes.Where(t => !t.IsAbstract))
            {
                var attribute = type.GetCustomAttribute<CacheAccessServiceAttribute>();
                if (attribute == null || _services.ContainsKey(attribute.EntityType))
                {
                    continue;
                }

                // A service whose constructor takes none of the given providers is skipped.
                foreach (var constructor in type.DeclaredConstructors.Where(c => c.IsPublic && !c.IsStatic && c.GetParameters().Length == 1))
                {
                    var provider = _providers.FirstOrDefault(p => constructor.GetParameters()[0].ParameterType.IsInstanceOfType(p));
                    if (provider != null)
                    {
                        _services[attribute.EntityType] = constructor.Invoke(new object[] { provider });
                        break;
                    }
                }
            }
        }

        public ICacheService<E> Get<E>() where E : Entity, new()
        {
            return (ICacheService<E>)_services[typeof(E)];
        }

        public S Get<S, E>() where S : class, ICacheService<E> where E : Entity, new()
        {
            return Get<E>() as S;
        }

        public async Task CacheData<E>(E entity, CancellationTokenSource cancellationToken = null, IProgress<DownloadBytesProgress> progressReporter = null) where E : Entity, new()
        {
            await Get<E>().CacheData(entity, cancellationToken, progressReporter);
        }

        public async Task RemoveFromCache<E>(E entity) where E : Entity, new()
        {
            await Get<E>().RemoveFromCache(entity);
        }

        public async Task<E> GetCached<E>(E entity) where E : Entity, new()
        {
            return await Get<E>().Get(entity);
        }
    }
}
