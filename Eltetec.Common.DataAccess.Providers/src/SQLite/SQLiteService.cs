/*
 * Abstract base that ties LocalService to SQLiteDataProvider and passes the provider through
 * unchanged.
 */
using System.Linq.Expressions;

namespace Eltetec.Common.DataAccess.Providers.SQLite
{
    public abstract class SQLiteService : LocalService<SQLiteDataProvider>
    {
        public SQLiteService(SQLiteDataProvider provider) : base(provider)
        {
        }
    }
}
