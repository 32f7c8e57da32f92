/*
 * Groups a language code and a source string with a dictionary that maps string keys to string
 * values.
 */
using System.Collections.Generic;

namespace Eltetec.Common.Entities
{
    public class LocalizationEntity : Entity
    {
        public string Language { get; private set; }
        public string Source { get; set; }

        /// <summary>
        /// Starts empty, so callers can add entries without a null check.
        /// </summary>
        public Dictionary<string, string> Keys { get; private set; } = new Dictionary<string, string>();

        public LocalizationEntity() { }

        public LocalizationEntity(string languageCode)
        {
            Language = languageCode;
        }
    }
}
