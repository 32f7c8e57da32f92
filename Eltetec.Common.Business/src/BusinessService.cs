namespace Eltetec.Common.Business
{
    using Eltetec.Common.DataAccess.Commands;

    /// <summary>
    /// Base class for business services.
    /// </summary>
    public abstract class BusinessService
    {
        /// <summary>
        /// Gets the command router.
        /// </summary>
        /// <value>The command router.</value>
        public ICommandDispatcher CommandRouter { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BusinessService"/> class.
        /// </summary>
        /// <param name="commandRouter">Command router.</param>
        public BusinessService(ICommandDispatcher commandRouter)
        {
            // The dispatcher is stored as given, with no null check; subclasses send all their
            // commands through this one router.
            CommandRouter = commandRouter;
        }
    }
}
