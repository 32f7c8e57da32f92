/*
 * Strategy that runs nothing. Both apply methods leave the command untouched and return a task
 * whose result is null.
 */
namespace Eltetec.Common.DataAccess
{
    using System.Threading.Tasks;
    using Commands;

    public class LazyCommandStrategy : ICommandExecutionStrategy
    {
        public Task<object> Apply(IDataCommand command)
        {
            // Continuing from the completed task gives a Task<object> whose result is null.
            return Task.CompletedTask.ContinueWith((arg) => null as object);
        }

        public Task<object> ApplyUpdate(UpdateDataCommand command)
        {
            return Task.CompletedTask.ContinueWith((arg) => null as object);
        }

        public void Disable()
        {

        }

        public void Enable()
        {
        
        }
    }
}
