using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Eltetec.Common.Helpers
{
    /// <summary>
    /// Runs tasks one after another. Each call first awaits every task queued earlier, ignoring
    /// their failures, then awaits its own. The task must already be started, since it is only
    /// awaited here.
    /// </summary>
    public class TaskQueue
    {
        private List<Task> _tasks = new List<Task>();

        public async Task Queue(Task task)
        {
            if (_tasks.Count > 0)
            {
                // Snapshot, because other calls remove their tasks from _tasks while this loop
                // awaits.
                var tasks = _tasks.Select(t => t).ToList();
                foreach (var tasksWait in tasks)
                {
                    try
                    {
                        await tasksWait;
                    }
                    catch
                    {
                        // Ignore when running previous function
                    }
                }
            }

            _tasks.Add(task);
            try
            {
                await task;
            }
            catch
            {
                throw;
            }
            finally
            {
                // Removal in finally keeps a failed task from blocking later calls.
                _tasks.Remove(task);
            }
        }
    }
}
