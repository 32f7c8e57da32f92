using System;
using System.Threading.Tasks;
using Eltetec.Common.Helpers.Abstractions;

namespace Eltetec.Common.DataAccess.Providers.LocalProperties
{
    /// <summary>
    /// Local provider over the application's key/value properties. Values are written to disk only
    /// by Save.
    /// </summary>
    public class LocalPropertiesProvider : LocalDataProvider
    {
        private IPropertyProvider _properties;

        public LocalPropertiesProvider(IPropertyProvider properties)
        {
            _properties = properties;
        }

        public bool KeyExists(string key)
        {
            return _properties.ContainsKey(key);
        }

        /// <summary>
        /// Throws when the key is missing; check KeyExists first.
        /// </summary>
        public int GetInt(string key)
        {
            return Convert.ToInt32(_properties.GetObject(key));
        }

        public bool GetBool(string key)
        {
            return Convert.ToBoolean(_properties.GetObject(key));
        }

        public void Set(string key, object value)
        {
            _properties.SetObject(key, value);
        }

        public Task Save()
        {
            return _properties.SaveAsync();
        }
    }
}
