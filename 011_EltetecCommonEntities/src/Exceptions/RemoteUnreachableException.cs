using System;

namespace Eltetec.Common.Entities.Exceptions
{
    public class RemoteUnreachableException : Exception
    {
        /// <summary>
        /// Copies the inner exception's message; passing null throws NullReferenceException before
        /// construction.
        /// </summary>
        public RemoteUnreachableException(Exception innerException) :
            base(innerException.Message, innerException)
        {
        }
    }
}
