/*
 * Strategy used while the remote is unreachable. It sets itself as the command's context, so the
 * command gets local services and cache services from it. A command runs only when PreExecute
 * returns true; otherwise the result is null. Updates that ask for it are stored so they can be
 * replayed later.
 */
namespace Eltetec.Common.DataAccess
{
    using System;
    using System.Threading.Tasks;
    using Commands;
    using Eltetec.Common.DataAccess.Cache;
    using Entities;

    public class OfflineCommandStrategy : IDataCommandContext, ICommandExecutionStrategy
    {
        DataServiceProvider _dataServiceProvider;
        ICacheManager _cacheManager;
        CommandCacheManager _commandCacheManager;

        public OfflineCommandStrategy(ICacheManager cacheManager, DataServiceProvider dataServiceProvider, CommandCacheManager commandCacheManager)
        {
            _dataServiceProvider = dataServiceProvider;
            _cacheManager = cacheManager;
            _commandCacheManager = commandCacheManager;
        }

        public async Task<object> Apply(IDataCommand command)
        {
            command.Context = this;
            // When PreExecute returns false, neither Execute nor PostExecute runs.
            if(await command.PreExecute())
            {
                object result = await command.Execute();
                await command.PostExecute(result);
                return result;
            }

            return null;
        }

        public async Task<Object> ApplyUpdate(UpdateDataCommand command)
        {
            command.Context = this;
            if (await command.PreExecute())
            {
                object result = await command.Execute();
                await command.PostExecute(result);

                // The stored updates are pushed later by OnlineCommandStrategy.Enable. Storing
                // happens only when DataAccessService was given a cache manager.
                if (command.CacheCommand)
                {
                    if (_cacheManager != null)
                    {
                        _commandCacheManager.CacheCommand(command);
                    }
                }
                return result;
            }

            return null;
        }

        public void Disable()
        {

        }

        public void Enable()
        {

        }

        public ICacheService<E> GetCacheService<E>() where E : Entity, new()
        {
            return _cacheManager.Get<E>();
        }

        public IDataService GetDataService(Type businessService)
        {
            // Throws, after logging, when no service is registered under LocalDataProvider for the
            // requested interface.
            return _dataServiceProvider.Get<LocalDataProvider>(businessService);
        }
    }
}
