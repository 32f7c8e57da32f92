// Stand-in for Uniforms.Amplitude (not served here). The analytics service can't be reached from
// this machine: the instance keeps what it is given (user id, user properties, events) and writes
// each event to the trace, so a run or a test can see what the app logged.
using System.Collections.Generic;
using System.Diagnostics;

namespace Uniforms.Amplitude
{
    public class Amplitude
    {
        public class LoggedEvent
        {
            public string Name { get; set; }
            public Dictionary<string, string> Properties { get; set; }
            public string UserId { get; set; }
            public bool OutOfSession { get; set; }
        }

        public static Amplitude Instance { get; } = new Amplitude();

        public string ApiKey { get; private set; }
        public string UserId { get; set; }
        public Dictionary<string, string> UserProperties { get; } = new Dictionary<string, string>();
        public List<LoggedEvent> Events { get; } = new List<LoggedEvent>();

        public void Initialize(string apiKey, string userId)
        {
            ApiKey = apiKey;
            if (userId != null)
            {
                UserId = userId;
            }
        }

        public void LogEvent(string eventType, Dictionary<string, string> eventProperties, bool outOfSession)
        {
            lock (Events)
            {
                Events.Add(new LoggedEvent { Name = eventType, Properties = eventProperties == null ? null : new Dictionary<string, string>(eventProperties), UserId = UserId, OutOfSession = outOfSession });
            }
            Trace.WriteLine("Amplitude: " + eventType + " user=" + UserId);
        }

        public void SetUserProperties(Dictionary<string, string> userProperties, bool replace)
        {
            if (replace)
            {
                UserProperties.Clear();
            }
            foreach (var property in userProperties)
            {
                UserProperties[property.Key] = property.Value;
            }
        }
    }
}
