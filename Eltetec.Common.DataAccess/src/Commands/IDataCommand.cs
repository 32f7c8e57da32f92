using System;
using System.Threading.Tasks;

namespace Eltetec.Common.DataAccess.Commands
{
    /// <summary>
    /// A command run by a strategy: PreExecute, then Execute, then PostExecute with its result.
    /// </summary>
    public interface IDataCommand
    {
        /// <summary>
        /// Set by the strategy that runs the command; it gives the data and cache services.
        /// </summary>
        IDataCommandContext Context { get; set; }

        /// <summary>
        /// When set, the strategy of this type runs the command instead of the current one.
        /// </summary>
        Type ForceExecutionStrategy { get; set; }

        Task<bool> PreExecute();
        Task<object> Execute();
        Task PostExecute(object result);
    }
}
