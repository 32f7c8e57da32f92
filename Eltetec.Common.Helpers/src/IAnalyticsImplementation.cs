/*
 * Declares event logging with optional string properties and an out-of-session flag, a settable
 * user id, and user properties with a replace flag defaulting to false.
 */
using System.Collections.Generic;

namespace Eltetec.Common.Helpers
{
    public interface IAnalyticsImplementation
    {
        void LogEvent(string eventName, Dictionary<string, string> properties = null, bool outOfSession = false);
        string UserId { get; set; }
        void SetUserProperties(Dictionary<string, string> properties, bool replace = false);
    }
}
