/*
 * Abstract base for services that send their commands through an ICommandDispatcher such as
 * DataAccessService. The parameterless constructor leaves CommandRouter null until it is set.
 */
namespace Eltetec.Common.DataAccess
{
    using Commands;

    public abstract class ProxyService
    {
        public ICommandDispatcher CommandRouter
        {
            get;
            set;
        }

        public ProxyService(ICommandDispatcher commandRouter)
        {
            CommandRouter = commandRouter;
        }

        public ProxyService()
        {

        }
    }
}
