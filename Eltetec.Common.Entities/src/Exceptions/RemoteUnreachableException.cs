using System;

namespace Eltetec.Common.Entities.Exceptions
{
    public class RemoteUnreachableException : Exception
    {
        public RemoteUnreachableException() : this(null)
        {
        }

        /// <summary>
        /// Copies the inner exception's message. The inner exception may be null: the web services
        /// pass the exception of a task that did not fault.
        /// </summary>
        public RemoteUnreachableException(Exception innerException) :
            base(innerException?.Message ?? "Remote unreachable", innerException)
        {
        }
    }
}
