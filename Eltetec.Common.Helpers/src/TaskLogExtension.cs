/*
 * Logs each flattened inner exception through Logger.Debug in a continuation that runs only on
 * fault, and returns the original task so callers can still await it.
 */
using System.Threading.Tasks;

namespace Eltetec.Common.Helpers
{
    public static class TaskLogExtension
    {
        public static Task LogExceptions(this Task task)
        {
            task.ContinueWith(t =>
                {
                    foreach (var ex in t.Exception.Flatten().InnerExceptions)
                        Logger.Debug($"Exception occurs: {ex?.ToString()}");
                },
                TaskContinuationOptions.OnlyOnFaulted);

            return task;
        }
    }
}
