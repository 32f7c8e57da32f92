namespace Eltetec.Common.DataAccess
{
    /// <summary>
    /// Marker of the service contracts that proxies and data services implement.
    /// </summary>
    public interface IBusinessService
    {
    }
}
