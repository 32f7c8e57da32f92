/*
 * Declares a strategy that can be enabled or disabled and applies general or update commands
 * asynchronously, returning untyped results.
 */
using Eltetec.Common.DataAccess.Commands;
using System.Threading.Tasks;

namespace Eltetec.Common.DataAccess.Commands
{
    public interface ICommandExecutionStrategy
    {
        void Disable();
        void Enable();
        Task<object> Apply(IDataCommand command);
        Task<object> ApplyUpdate(UpdateDataCommand command);
    }
}
