/*
 * Declares asynchronous storage of update data commands: insert one, delete one, or list them all.
 */
using Eltetec.Common.DataAccess.Commands;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Eltetec.Common.DataAccess.Cache
{
    public interface ICommandCacheService
    {
        Task InsertCommand(UpdateDataCommand command);

        Task DeleteCommand(UpdateDataCommand command);

        Task<List<UpdateDataCommand>> GetAll();
    }
}
