using System;

namespace Eltetec.Common.Helpers.Exceptions
{
    /// <summary>
    /// Thrown when a service is used before the values it needs were set.
    /// </summary>
    public class NotInitializedException : Exception
    {
        public NotInitializedException(string message) : base(message)
        {
        }
    }
}
