/*
 * Declares asynchronous execution of update commands and fetch commands, each returning an untyped
 * result.
 */
using System.Threading.Tasks;

namespace Eltetec.Common.DataAccess.Commands
{
    public interface ICommandDispatcher
    {
        Task<object> ExecuteUpdateCommand(UpdateDataCommand command);
        Task<object> ExecuteFetchCommand(IDataCommand command);
    }
}
