/*
 * Static front for analytics that holds one IAnalyticsImplementation and buffers events logged
 * before it exists. Initialize sets the implementation and replays the buffer through LogEvent, so
 * buffered events receive the global properties current at replay time. A user id or user
 * properties set before Initialize are dropped, not buffered.
 */
using System.Collections.Generic;
using Eltetec.Common.Helpers.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Eltetec.Common.Helpers
{
    public static class AnalyticsService
    {
        private static IAnalyticsImplementation _implementation;
        private static bool initialized => _implementation != null;
        private static List<EventBundle> waitingEvents = new List<EventBundle>();
        
        private static Dictionary<string, string> globalEventProperties = new Dictionary<string, string>();

        public static string UserId
        {
            get => _implementation?.UserId;
            set
            {
                if (initialized)
                {
                    _implementation.UserId = value;
                }
            }
        }

        public static void LogEvent(string eventName, Dictionary<string, string> properties = null, bool outOfSession = false)
        {
            if (initialized)
            {
                if (properties == null && globalEventProperties != null)
                {
                    properties = new Dictionary<string, string>();
                }

                // Global properties fill only keys the caller did not set, and they are written
                // into the caller's own dictionary. For example, caller {screen: home} with
                // globals {screen: x, plan: pro} sends {screen: home, plan: pro}.
                foreach (var key in globalEventProperties.Keys)
                {
                    if (!properties.ContainsKey(key))
                    {
                        properties[key] = globalEventProperties[key];
                    }
                }

                _implementation.LogEvent(eventName, properties, outOfSession);
            }
            else
            {
                waitingEvents.Add(new EventBundle(eventName, properties, outOfSession));
            }
        }

        public static void SetUserProperties(Dictionary<string, string> properties, bool replace = false)
        {
            if (initialized)
            {
                _implementation.SetUserProperties(properties, replace);
            }
        }

        /// <summary>
        /// Merges into the existing globals: same keys are overwritten and the others are kept;
        /// nothing here removes a key.
        /// </summary>
        public static void SetGlobalEventProperties(Dictionary<string, string> properties)
        {
            foreach (var key in properties.Keys)
            {
                globalEventProperties[key] = properties[key];
            }
        }

        public static void Initialize(IAnalyticsImplementation implementation)
        {
            DependencyService.Get<IAnalyticsPlatform>()?.Init();
            _implementation = implementation;

            // The implementation is already set at this point, so each replayed event is sent
            // immediately rather than queued again, and the queue is cleared afterwards.
            foreach (var evt in waitingEvents)
            {
                LogEvent(evt.Name, evt.Properties, evt.OutOfSession);
            }

            waitingEvents.Clear();
        }
    }
}
