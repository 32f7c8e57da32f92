using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using Eltetec.Common.Helpers;

namespace Eltetec.Common.DataAccess.Commands
{
    /// <summary>
    /// Calls the method named Command of the Service interface on the data service that the
    /// context gives, with Params matched to the parameters by name.
    /// </summary>
    public class GenericCommand : IDataCommand
    {
        public Type Service { get; set; }

        public string Command { get; set; }

        /// <summary>
        /// Informational only: the result is the one of the called method.
        /// </summary>
        public Type ReturnType { get; set; }

        /// <summary>
        /// Missing optional parameters take their default value; keys naming no parameter are
        /// ignored.
        /// </summary>
        public Dictionary<string, object> Params { get; set; }

        public IDataCommandContext Context { get; set; }

        public Type ForceExecutionStrategy { get; set; }

        public GenericCommand()
        {
        }

        public GenericCommand(Type service, string command, Type returnType)
        {
            Service = service;
            Command = command;
            ReturnType = returnType;
        }

        public virtual Task<bool> PreExecute()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Gives the result of a Task&lt;T&gt; method, null for a plain Task. Throws
        /// NotImplementedException when neither the interface nor the data service has the method.
        /// </summary>
        public virtual async Task<object> Execute()
        {
            var dataService = Context.GetDataService(Service);
            var method = Service.GetMethod(Command) ?? dataService.GetType().GetMethod(Command);
            if (method == null)
            {
                throw new NotImplementedException(Service.Name + "." + Command);
            }

            object returned;
            try
            {
                returned = method.InvokeWithNamedParameters(dataService, Params);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                // The service's own exception keeps its type (RemoteUnreachableException, ...).
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }

            var task = returned as Task;
            if (task == null)
            {
                return returned;
            }
            await task;

            var returnType = method.ReturnType;
            if (returnType.GetTypeInfo().IsGenericType && returnType.GetGenericTypeDefinition() == typeof(Task<>))
            {
                return returnType.GetRuntimeProperty("Result").GetValue(task);
            }
            return null;
        }

        public virtual Task PostExecute(object result)
        {
            return Task.CompletedTask;
        }
    }
}
