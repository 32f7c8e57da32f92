/*
 * Holds the arguments of one LogEvent call that AnalyticsService queues until it is initialized.
 * The properties dictionary is kept by reference, not copied.
 */
using System.Collections.Generic;

namespace Eltetec.Common.Helpers
{
    public class EventBundle
    {
        public string Name { get; private set; }
        public Dictionary<string, string> Properties { get; private set; }
        public bool OutOfSession { get; private set; }

        public EventBundle(string eventName, Dictionary<string, string> properties = null, bool outOfSession = false)
        {
            Name = eventName;
            Properties = properties;
            OutOfSession = outOfSession;
        }
    }
}
