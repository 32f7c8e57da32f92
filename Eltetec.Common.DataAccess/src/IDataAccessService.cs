namespace Eltetec.Common.DataAccess
{
    /// <summary>
    /// Gives a data service directly when no proxy exists for a business service.
    /// </summary>
    public interface IDataAccessService
    {
        Service GetDefaultBusinessService<Service>() where Service : class, IBusinessService;
    }
}
