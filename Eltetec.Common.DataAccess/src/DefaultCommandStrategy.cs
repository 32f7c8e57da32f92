/*
 * Minimal strategy that sets itself as the command's context and runs Execute directly, with no
 * PreExecute or PostExecute step. Data services come from DataServiceProvider.GetDefault, so any
 * registered implementation of the requested interface may be used, whatever its provider kind.
 */
namespace Eltetec.Common.DataAccess
{
    using System;
    using System.Threading.Tasks;
    using Commands;
    using Eltetec.Common.DataAccess.Cache;
    using Eltetec.Common.Entities;

    //Base Strategy used to ExecuteCommands
    public class DefaultCommandStrategy : IDataCommandContext, ICommandExecutionStrategy
    {
        private DataServiceProvider _dataServiceProvider;

        public DefaultCommandStrategy(DataServiceProvider dataServiceProvider)
        {
            _dataServiceProvider = dataServiceProvider;
        }

        public async Task<object> Apply(IDataCommand command)
        {
            command.Context = this;
            return await command.Execute();
        }

        public async Task<object> ApplyUpdate(UpdateDataCommand command)
        {
            command.Context = this;
            return await command.Execute();
        }

        public void Disable()
        {

        }

        public void Enable()
        {

        }

        public ICacheService<E> GetCacheService<E>() where E : Entity, new()
        {
            // Cache services are not supported. If this exception escapes a command,
            // DataAccessService turns it into a null result.
            throw new NotImplementedException();
        }

        public IDataService GetDataService(Type businessService)
        {
            return _dataServiceProvider.GetDefault(businessService);
        }
    }
}
