/*
 * Exposes Application.Properties, the Xamarin.Forms key-value store, through IPropertyProvider.
 * Reads, writes and removals act on the in-memory dictionary, and they are persisted only when
 * SaveAsync calls SavePropertiesAsync.
 */
using Eltetec.Common.Helpers.Abstractions;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Eltetec.Common.Helpers
{
    public class FormsPropertyProxy : IPropertyProvider
    {
        private Application _application;

        public FormsPropertyProxy(Application application)
        {
            _application = application;
        }

        public object GetObject(string key) => _application.Properties[key];

        public void SetObject(string key, object value) => _application.Properties[key] = value;

        public Task SaveAsync() => _application.SavePropertiesAsync();

        public bool ContainsKey(string key) => _application.Properties.ContainsKey(key);

        public void RemoveKey(string key) => _application.Properties.Remove(key);
    }
}
