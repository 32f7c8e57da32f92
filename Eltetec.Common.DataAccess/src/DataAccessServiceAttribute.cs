namespace Eltetec.Common.DataAccess
{
    using System;

    /// <summary>
    /// Add this attribute on your class to register it in the DataAccessService 
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DataAccessServiceAttribute : Attribute
    {
        public Type ServiceInterface { get; private set;}
        public Type ProviderType { get; private set; }

        /// <summary>
        /// The provider type is the concrete provider class used to look up the registered provider
        /// instance.
        /// </summary>
        public DataAccessServiceAttribute(Type serviceInterface, Type providerClass)
        {
            ProviderType = providerClass;
            ServiceInterface = serviceInterface;
        }
    }
}
