/*
 * Wraps a localization entity's key-to-text dictionary, with a null-on-miss lookup and JSON output
 * of the keys.
 */
using System;

using Eltetec.Common.Entities;

using Newtonsoft.Json;

namespace Eltetec.Common.Business.Localization
{
    public class LocalizationModel
    {
        #region Properties

        public LocalizationEntity Entity { get; protected set; }

        #endregion

        #region Constructor

        public LocalizationModel(LocalizationEntity entity)
        {
            Entity = entity;
        }

        #endregion

        public bool ContainsKey(string key)
        {
            return Entity.Keys.ContainsKey(key);
        }

        public string this[string key]
        {
            get
            {
                // Lookup treats '#' as '.', so "menu#title" reads the entry stored under
                // "menu.title".
                key = key.Replace("#", ".");
                
                if (!ContainsKey(key))
                {
                    // A missing key yields null instead of throwing.
                    return null;
                }

                return Entity.Keys[key];
            }

            set
            {
                // Adds the entry or overwrites an existing one.
                Entity.Keys[key] = value;
            }
        }

        public override string ToString()
        {
            // Only the key dictionary is serialized.
            return JsonConvert.SerializeObject(Entity.Keys);
        }

    }
}
