// Stand-in for the Segment analytics client (Analytics.Xamarin, not served here). Nothing in the app
// constructs the classes that use it; the analytics service can't be reached from this machine, so
// the client keeps the calls it is given.
using System.Collections.Generic;

namespace Segment.Model
{
    public class Dict : Dictionary<string, object>
    {
    }

    public class Context : Dict
    {
    }

    public class Options
    {
        public string AnonymousId { get; private set; }
        public Dict Integrations { get; } = new Dict();
        public Context Context { get; private set; }

        public Options SetAnonymousId(string anonymousId)
        {
            AnonymousId = anonymousId;
            return this;
        }

        public Options SetContext(Context context)
        {
            Context = context;
            return this;
        }
    }
}

namespace Segment
{
    using Segment.Model;

    public class Config
    {
        public string Host { get; private set; }

        public Config SetHost(string host)
        {
            Host = host;
            return this;
        }
    }

    public class Client
    {
        public string WriteKey { get; }
        public Config Config { get; }
        public List<string> Calls { get; } = new List<string>();

        public Client(string writeKey, Config config)
        {
            WriteKey = writeKey;
            Config = config;
        }

        /// <summary>
        /// Unlike the real Segment client, which queues each call and sends it to the analytics
        /// service, these methods only add a short line to Calls, and the traits, properties,
        /// options and super properties they are given are dropped.
        /// </summary>
        public void Alias(string previousId, string userId, Options options) => Calls.Add("alias " + previousId + " " + userId);

        public void Identify(string userId, IDictionary<string, object> traits, Options options) => Calls.Add("identify " + userId);

        public void Track(string userId, string eventName, IDictionary<string, object> properties, Options options, IDictionary<string, object> superProperties) => Calls.Add("track " + userId + " " + eventName);
    }

    public static class Analytics
    {
        public static Client Client { get; private set; }

        public static void Initialize(string writeKey) => Initialize(writeKey, new Config());

        public static void Initialize(string writeKey, Config config)
        {
            // Only properties marked [OneToMany] are found here, so OneToOne, ManyToOne and
            // ManyToMany relationships, which the real SQLiteNetExtensions also reads and writes,
            // are skipped by every call in this stub.
            Client = new Client(writeKey, config);
        }
    }
}
