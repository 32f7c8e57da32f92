/*
 * Adapts the Amplitude SDK to IAnalyticsImplementation by forwarding each call to the
 * Amplitude.Instance singleton. Every instance of this class therefore drives the same shared SDK
 * state, and the constructor initializes that state with the given API key.
 */
using Uniforms.Amplitude;
using System.Collections.Generic;

namespace Eltetec.Common.Helpers
{
    public class AmplitudeImplementation : IAnalyticsImplementation
    {
        public string UserId
        {
            get => Amplitude.Instance.UserId;
            set
            {
                Amplitude.Instance.UserId = value;
            }
        }

        public AmplitudeImplementation(string apiKey)
        {
            Amplitude.Instance.Initialize(apiKey, null);
        }

        public void LogEvent(string eventName, Dictionary<string, string> properties = null, bool outOfSession = false)
        {
            Amplitude.Instance.LogEvent(eventName, properties, outOfSession);
        }

        public void SetUserProperties(Dictionary<string, string> properties, bool replace = false)
        {
            Amplitude.Instance.SetUserProperties(properties, replace);
        }
    }
}
