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
            // Snapshot, because other calls remove their tasks from _tasks while this loop
            // awaits. The task is queued before the wait, so a call made meanwhile waits for it.
            var tasks = _tasks.Select(t => t).ToList();
            _tasks.Add(task);
            if (tasks.Count > 0)
            {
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
