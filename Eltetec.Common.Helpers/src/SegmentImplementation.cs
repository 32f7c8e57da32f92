/*
 * Sends analytics through the Segment client and identifies the user by device id until UserId is
 * set. Every call builds fresh options carrying the anonymous id while no user is known, an
 * Amplitude integration entry with a session id fixed at construction, and a context of app,
 * locale, device, OS and screen details. User properties are remembered and attached to every
 * later tracked event.
 */
using Segment;
using Segment.Model;
using System.Collections.Generic;
using System.Linq;
using Eltetec.Common.Helpers.Abstractions;
using Xamarin.Forms;

namespace Eltetec.Common.Helpers
{
    public class SegmentImplementation : IAnalyticsImplementation
    {
        /// <summary>
        /// Device id from the DeviceInfo plugin, used as the Segment anonymous id until a user id
        /// exists.
        /// </summary>
        private string _anonymousId = Plugin.DeviceInfo.CrossDeviceInfo.Current.Id;
        private string _userId = null;
        /// <summary>
        /// Unix seconds at construction; every event from this instance sends it to Amplitude as
        /// the same session_id.
        /// </summary>
        private long _sessionStartTimestamp;

        private Dictionary<string, string> _superProperties = new Dictionary<string, string>();

        public string UserId
        {
            get => _userId;
            set
            {
                // The previous identity is aliased to the new one: the device id on the first
                // assignment, otherwise the former user id. The new id is then identified with no
                // traits.
                if (_userId == null)
                {
                    Analytics.Client.Alias(_anonymousId, value, GetBasicOptions());
                }
                else
                {
                    Analytics.Client.Alias(_userId, value, GetBasicOptions());
                }

                _userId = value;
                Analytics.Client.Identify(_userId, new Dictionary<string, object>(), GetBasicOptions());
            }
        }

        public SegmentImplementation(string key, Config config = null)
        {
            _sessionStartTimestamp = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            if (config == null)
            {
                Analytics.Initialize(key);
            }
            else
            {
                Analytics.Initialize(key, config);
            }
        }

        public void LogEvent(string eventName, Dictionary<string, string> properties = null, bool outOfSession = false)
        {
            // Properties are copied into object-valued dictionaries, and the remembered user
            // properties go in the last argument of every event.
            Analytics.Client.Track(_userId, eventName, properties?.ToDictionary(x => x.Key, x => (object)x.Value),
                GetBasicOptions(), _superProperties?.ToDictionary(x => x.Key, x => (object)x.Value));
        }

        public void SetUserProperties(Dictionary<string, string> properties, bool replace = false)
        {
            // Merged into the remembered properties, with new values overwriting same keys, before
            // only the given properties are sent with Identify.
            foreach (var key in properties.Keys)
            {
                _superProperties[key] = properties[key];
            }

            Analytics.Client.Identify(_userId, properties?.ToDictionary(x => x.Key, x => (object)x.Value), GetBasicOptions());
        }

        private Options GetBasicOptions()
        {
            var options = new Options();

            // Once a user id is set, the anonymous id is no longer attached.
            if (_userId == null)
            {
                options.SetAnonymousId(_anonymousId);
            }

            options.Integrations.Add("Amplitude", GetAmplitudeIntegration());
            return options.SetContext(GetContext());
        }

        private Context GetContext()
        {
            // Rebuilt on every call, so version, build, locale and device values reflect the
            // moment of the call, except screen size, which DeviceInfoService caches. Device type
            // is "android" or "ios" and the OS name is "Android" or "iPhone OS"; any other
            // platform sends its raw RuntimePlatform name.
            var context = new Context();

            //App Infos
            context.Add("app", new Dict
            {
                {"version", VersionNumber.Current.VersionString},
                {"build", DependencyService.Get<IBuildNumberService>().GetBuildNumber()}
            });
			
			//Locale Infos
            context.Add("locale", PlatformCulture.Current.Name);

            //Device Infos
            context.Add("device", new Dict
            {
                {"model", Plugin.DeviceInfo.CrossDeviceInfo.Current.Model},
                {"manufacturer", Plugin.DeviceInfo.CrossDeviceInfo.Current.Manufacturer},
                {"name", Plugin.DeviceInfo.CrossDeviceInfo.Current.DeviceName},
                {"type", (
                    Device.RuntimePlatform == "Android" ?
                        "android" :
                        (Device.RuntimePlatform == "iOS" ? "ios" : Device.RuntimePlatform))
                }
            });

            //Device OS Infos
            context.Add("os", new Dict
            {
                {"name", (
                    Device.RuntimePlatform == "Android" ?
                        "Android" :
                        (Device.RuntimePlatform == "iOS" ? "iPhone OS" : Device.RuntimePlatform))
                },
                {"version", Plugin.DeviceInfo.CrossDeviceInfo.Current.Version}
            });

            //Screen Infos
            var deviceInfo = DeviceInfoService.GetCurrent();
            context.Add("screen", new Dict
            {
                {"width", deviceInfo.ScreenWidth},
                {"height", deviceInfo.ScreenHeight}
            });

            return context;
        }

        /// <summary>
        /// The session id is sent as the construction timestamp in string form.
        /// </summary>
        private Dict GetAmplitudeIntegration()
        {
            return new Dict
            {
                {"session_id", _sessionStartTimestamp.ToString()}
            };
        }
    }
}
