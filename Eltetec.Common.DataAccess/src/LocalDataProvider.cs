/*
 * Abstract base that marks a provider as local; service keys and HasProvider checks look for this
 * type.
 */
namespace Eltetec.Common.DataAccess
{
    public abstract class LocalDataProvider : DataProvider
    {
        public LocalDataProvider()
        {
            IsConnected = true;
        }
    }
}
