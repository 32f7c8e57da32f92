namespace Eltetec.Common.DataAccess
{
    using System.Collections.Generic;

    /// <summary>
    /// Base for all providers. IsConnected starts as true until a subclass changes it.
    /// </summary>
    public class DataProvider : IDataProvider
    {
        public DataProvider()
        {
        }

        /// <summary>
        /// Set if the service can comunicate with the services
        /// </summary>
        /// <value><c>true</c> if this instance is connected; otherwise, <c>false</c>.</value>

        public bool IsConnected
        {
            get;
            protected set;

        } = true;

        /// <summary>
        /// No-op by default. Subclasses read their settings from the config dictionary.
        /// </summary>
        public virtual void Configure(Dictionary<string, object> config)
        {

        }
    }
}
