/*
 * Strategy for a reachable remote. It runs PreExecute, Execute and PostExecute in order and
 * ignores PreExecute's result, unlike the offline strategy. Services come from entries keyed under
 * RemoteDataProvider. Enabling it pushes stored commands with this strategy.
 */
namespace Eltetec.Common.DataAccess
{
    using System;
    using System.Threading.Tasks;
    using Commands;
    using Eltetec.Common.DataAccess.Cache;
    using Entities;

    public  class OnlineCommandStrategy : IDataCommandContext, ICommandExecutionStrategy
    {
        DataServiceProvider _dataServiceProvider;
        ICacheManager _cacheManager;
        CommandCacheManager _commandCacheManager;

        public OnlineCommandStrategy(ICacheManager cacheManager, DataServiceProvider dataServiceProvider, CommandCacheManager commandCacheManager)
        {
            _cacheManager = cacheManager;
            _dataServiceProvider = dataServiceProvider;
            _commandCacheManager = commandCacheManager;
        }

        public async Task<object> Apply(IDataCommand command)
        {
            command.Context = this;
            await command.PreExecute();
            object result = await command.Execute();
            await command.PostExecute(result);
            return result;
        }

        public async Task<Object> ApplyUpdate(UpdateDataCommand command)
        {
            command.Context = this;
            await command.PreExecute();
            object result = await command.Execute();
            await command.PostExecute(result);

            return result;
        }

        public void Disable()
        {

        }

        /// <summary>
        /// Because the method is async void, Enable returns at the first await and the push goes on
        /// in the background. An exception from the push cannot be caught by the caller.
        /// </summary>
        public async void Enable()
        {
            if(_commandCacheManager != null)
            {
                await _commandCacheManager.PushCommands(this);
            }
        }

        public ICacheService<E> GetCacheService<E>() where E : Entity, new()
        {
            return _cacheManager.Get<E>();
        }

        public IDataService GetDataService(Type businessService)
        {
            // Throws, after logging, when no service is registered under RemoteDataProvider for
            // the requested interface.
            return _dataServiceProvider.Get<RemoteDataProvider>(businessService);
        }
    }
}
