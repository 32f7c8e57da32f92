namespace Eltetec.Common.DataAccess.Cache
{
    using System;

    /// <summary>
    /// Add this attribute on a cache service class to register it in the CacheManager under the
    /// given key (an entity type, or an interface such as ICommandCacheService).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CacheAccessServiceAttribute : Attribute
    {
        public Type EntityType { get; private set; }

        public CacheAccessServiceAttribute(Type entityType)
        {
            EntityType = entityType;
        }
    }
}
