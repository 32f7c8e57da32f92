/*
 * Base for stored row types that convert back to an entity; unless GetPrimaryKey is overridden,
 * every instance reports key 0.
 */
using Eltetec.Common.Entities;

namespace Eltetec.Common.DataAccess.Providers.SQLite.DTO
{
    public abstract class DataTransferObject<entity> where entity : class, new()
    {
        public abstract entity ToEntity();
        
        public virtual int GetPrimaryKey()
        {
            return 0;
        }
    }
}
