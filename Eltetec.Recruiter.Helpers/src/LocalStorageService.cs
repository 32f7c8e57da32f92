/*
 * Wraps the Xamarin.Forms application property dictionary as one shared key-value store. Typed
 * getters read entries by key, and StoreRecruiter writes a recruiter's session fields and then
 * persists them. RemoveRecruiter deletes and persists only the token. GetSettings reads keys
 * prefixed with "Settings_" and falls back to a caller-supplied default.
 */
using System;
using System.Threading.Tasks;
using Eltetec.Recruiter.Entities;

using Xamarin.Forms;

namespace Eltetec.Recruiter.Helpers
{
    public class LocalStorageService
    {
        private static LocalStorageService _instance;

        /// <summary>
        /// Created on first read and reused for every later access.
        /// </summary>
        public static LocalStorageService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new LocalStorageService();
                }

                return _instance;
            }
        }

        protected LocalStorageService() { }

        public string GetString(string key)
        {
            // Returns null when the stored value isn't a string, but a missing key throws from the
            // dictionary indexer.
            return Application.Current.Properties[key] as string;
        }

        public int GetInt(string key)
        {
            // Unboxing cast: a missing key or a value of another boxed type throws, so callers
            // should check KeyExists first.
            return (int)Application.Current.Properties[key];
        }

        public bool GetBool(string key)
        {
            return (bool)Application.Current.Properties[key];
        }

        public bool KeyExists(string key)
        {
            return Application.Current.Properties.ContainsKey(key);
        }

        public async Task StoreRecruiter(RecruiterEntity recruiter)
        {
            // These assignments only change the in-memory dictionary; SavePropertiesAsync below is
            // what writes them to storage.
            Application.Current.Properties["RecruiterToken"] = recruiter.Token;
            Application.Current.Properties["RecruiterId"] = recruiter.Id;
            Application.Current.Properties["RecruiterName"] = recruiter.Name;
            // recruiter.Client must be non-null, otherwise this throws after the first three keys
            // are already set.
            Application.Current.Properties["ClientId"] = recruiter.Client.Id;
            Application.Current.Properties["ClientName"] = recruiter.Client.Name;
            Application.Current.Properties["CanUseOffline"] = recruiter.CanUseOffline;
            Application.Current.Properties["ClientGroup"] = recruiter.Client.Group;
            Application.Current.Properties["ClientCsm"] = recruiter.Client.Csm;
            Application.Current.Properties["RecruiterAcl"] = recruiter.Acl;
            Application.Current.Properties["RecruiterEmail"] = recruiter.Email;
            Application.Current.Properties["RecruiterLocal"] = recruiter.Local;

            await Application.Current.SavePropertiesAsync();
        }

        internal T GetSettings<T>(string key, T defaultValue)
        {
            try
            {
                // Any failure, whether a missing key or a wrong type, yields defaultValue; for
                // example, GetSettings("Sound", true) with no "Settings_Sound" entry returns true.
                return (T)Application.Current.Properties["Settings_" + key];
            }
            catch
            {
                return defaultValue;
            }
        }

        public async Task RemoveRecruiter()
        {
            // Only the token is removed, and the other recruiter keys remain. The save is skipped
            // when no token exists.
            if (Application.Current.Properties.ContainsKey("RecruiterToken"))
            {
                Application.Current.Properties.Remove("RecruiterToken");

                await Application.Current.SavePropertiesAsync();
            }
        }


    }
}
