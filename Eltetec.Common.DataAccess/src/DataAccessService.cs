/*
 * Sets up and runs data access for the app through one static instance. Init builds it: it
 * registers the given providers, creates their services from attributed classes, and makes one
 * command strategy for remote providers and one for local ones. It then restores cached commands
 * in the background. Commands go to the current strategy, or to the one a command forces. When a
 * reachability service is given and automatic switching is on, connection events swap the online
 * and offline strategies.
 */
namespace Eltetec.Common.DataAccess
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Threading.Tasks;
    using Commands;
    using Eltetec.Common.DataAccess.Cache;
    using Eltetec.Common.Entities.Exceptions;
    using Eltetec.Common.Helpers;
    using Eltetec.Common.Helpers.Abstractions;
    using Xamarin.Forms;

    public class DataAccessService : ICommandDispatcher, IDataAccessService
    {
        private DataServiceProvider _dataServiceProvider;
        private ICommandExecutionStrategy _currentStrategy;
        /// <summary>
        /// Keyed by strategy class, so it holds at most one OnlineCommandStrategy and one
        /// OfflineCommandStrategy, depending on which provider kinds were added.
        /// </summary>
        private Dictionary<Type, ICommandExecutionStrategy> _strategies;
        private Assembly _dataAccessAssembly;
        private bool _autoSwitchStrategy;

        public ICacheManager CacheManager
        {
            get;
            private set;
        }

        public CommandCacheManager CommandCacheManager
        {
            get;
            private set;
        }

        /// <summary>
        /// Set by Init and cleared by Dispose, so it is null before Init is called.
        /// </summary>
        public static DataAccessService Instance
        {
            get;
            private set;
        }

        /// <summary>
        /// Each call builds a new instance and replaces any earlier one. The constructor runs first
        /// and Init second, so restoring cached commands starts only after the strategies exist.
        /// </summary>
        public static DataAccessService Init(Assembly dataAccessAssembly, IList<DataProvider> providers,
                                             IRemoteReachabilityService remoteReachabilityService = null,
                                             ICacheManager cacheManager = null,
                                             ICommandCacheService commandCacheService = null,
                                             bool autoSwitchStrategy = false)
        {
            Instance = new DataAccessService(dataAccessAssembly, providers, remoteReachabilityService, cacheManager, commandCacheService, autoSwitchStrategy);
            Instance.Init();
            return Instance;
        }
        public static void Dispose()
        {
            // Clears the static reference only; nothing else is torn down.
            Instance = null;
        }
        private DataAccessService(Assembly dataAccessAssembly, IList<DataProvider> providers, IRemoteReachabilityService remoteReachabilityService,
                                  ICacheManager cacheManager, ICommandCacheService commandCacheService, bool autoSwitchStrategy = false)
        {
            _autoSwitchStrategy = autoSwitchStrategy;
            _dataAccessAssembly = dataAccessAssembly;
            CacheManager = cacheManager;
            CommandCacheManager = new CommandCacheManager(commandCacheService);

            _dataServiceProvider = new DataServiceProvider(dataAccessAssembly);
            foreach (var provider in providers)
            {
                _dataServiceProvider.AddProvider(provider);
            }

            // Connection events are subscribed to only when a reachability service is given and
            // automatic switching is on.
            if (remoteReachabilityService != null && _autoSwitchStrategy)
            {
                remoteReachabilityService.ConnectionChanged += RemoteConnectionChanged;
            }

            // Runs after every provider is added, because RegisterService skips any service whose
            // provider type is not yet present.
            _dataServiceProvider.RegisterAllServices();
            CacheManager?.RegisterAllServices();

            _strategies = new Dictionary<Type, ICommandExecutionStrategy>();
            // HasProvider walks base types, so a subclass such as WebContentProvider counts as a
            // RemoteDataProvider here.
            if (_dataServiceProvider.HasProvider(typeof(RemoteDataProvider)))
            {
                _strategies[typeof(OnlineCommandStrategy)] = new OnlineCommandStrategy(CacheManager, _dataServiceProvider, CommandCacheManager);
            }
            if (_dataServiceProvider.HasProvider(typeof(LocalDataProvider)))
            {
                _strategies[typeof(OfflineCommandStrategy)] = new OfflineCommandStrategy(CacheManager, _dataServiceProvider, CommandCacheManager);
            }

            // The offline strategy is never the starting one. It becomes current only through
            // RemoteConnectionChanged, or for a single command through ForceExecutionStrategy.
            if (_strategies.ContainsKey(typeof(OnlineCommandStrategy)))
            {
                _currentStrategy = _strategies[typeof(OnlineCommandStrategy)];
            }
        }

        public Type GetType(string type)
        {
            // Assembly.GetType returns null when the name is not found in the data-access
            // assembly.
            return _dataAccessAssembly.GetType(type);
        }

        private void Init()
        {
            // Runs in the background, so Init returns before the restore ends. The online strategy
            // is enabled only after a restore that neither faults nor is cancelled, and enabling
            // it pushes the cached commands. A failed restore is only logged.
            CommandCacheManager.RestoreCachedCommands().ContinueWith(arg =>
            {
                if (arg.IsFaulted)
                {
                    Logger.Debug(arg.Exception.ToString());
                }

                if (!arg.IsFaulted && !arg.IsCanceled && _strategies.ContainsKey(typeof(OnlineCommandStrategy)))
                {
                    _strategies[typeof(OnlineCommandStrategy)].Enable();
                }
            });
        }

        public async Task<object> ExecuteUpdateCommand(UpdateDataCommand command)
        {
            ICommandExecutionStrategy strategy = _currentStrategy;
            // The dictionary indexer throws KeyNotFoundException when the forced strategy was
            // never created; this happens outside the try, so nothing here catches it.
            if (command.ForceExecutionStrategy != null)
                strategy = _strategies[command.ForceExecutionStrategy];

            try
            {
                return await strategy.ApplyUpdate(command);
            }
            catch (NotImplementedException)
            {
                // A NotImplementedException from the strategy, or from a service it calls, becomes
                // a null result instead of an error.
                return null;
            }
            catch (Exception e)
            {
                // Other failures are logged and then thrown again to the caller.
                Logger.Debug(e.ToString());
                throw e;
            }
        }

        public async Task<object> ExecuteFetchCommand(IDataCommand command)
        {
            var executingStrategy = _currentStrategy;
            if (command.ForceExecutionStrategy != null)
                executingStrategy = _strategies[command.ForceExecutionStrategy];

            try
            {
                return await executingStrategy.Apply(command);
            }
            catch (RemoteUnreachableException ex)
            {
                Logger.Debug(ex.ToString());
                // Retries once with the current strategy, only if a forced strategy was used and
                // it differs: the force is dropped, so the retry cannot come back here.
                if (_currentStrategy != executingStrategy)
                {
                    // Clearing the force changes the caller's command object, so it stays unforced
                    // after this call returns.
                    command.ForceExecutionStrategy = null;
                    return await ExecuteFetchCommand(command);
                }
                throw ex;
            }
            catch (NotImplementedException)
            {
                // As for updates, a NotImplementedException turns into a null result.
                return null;
            }
            catch (Exception e)
            {
                Logger.Debug(e.ToString());
                throw e;
            }
        }

        public void ConfigureProvider<ProviderType>(Dictionary<string, object> config) where ProviderType :  IDataProvider
        {
            _dataServiceProvider.Configure<ProviderType>(config);
        }

        public void ConfigureService<ServiceType>(Dictionary<string, object> config) where ServiceType : IDataService
        {
            _dataServiceProvider.ConfigureService<ServiceType>(config);
        }

        public void AddProvider(DataProvider provider)
        {
            // Rescans both assemblies so the services of the new provider get created; keys that
            // are already registered keep their existing instances.
            _dataServiceProvider.AddProvider(provider);
            _dataServiceProvider.RegisterAllServices();
        }

        private void RemoteConnectionChanged(object sender, bool remoteUp)
        {
            // Switching needs the offline strategy and the auto-switch flag. When remoteUp is true
            // the online strategy is chosen, otherwise the offline one. The old strategy is
            // disabled before the new one is enabled, and enabling the online one pushes cached
            // commands.
            if (_strategies.ContainsKey(typeof(OfflineCommandStrategy)) && _autoSwitchStrategy)
            {
                var previousStrategy = _currentStrategy;
                _currentStrategy = remoteUp ? _strategies[typeof(OnlineCommandStrategy)] : _strategies[typeof(OfflineCommandStrategy)];
                previousStrategy.Disable();
                _currentStrategy.Enable();
            }

            // Resolved through Xamarin.Forms DependencyService; this notification is sent on every
            // event, whether or not the strategy switched.
            DependencyService.Get<INetworkReachability>().NotifyNetworkReachabilityChanged(remoteUp);
            remoteWasConnected = remoteUp;
        }

        public void RegisterService(Type serviceInterface, Type providerType, Type serviceType)
        {
            _dataServiceProvider.RegisterService(serviceInterface, providerType, serviceType);
        }

        public IDataService GetDefaultDataService(Type type)
        {
            // Returns the first registered service that implements the type, whatever the provider
            // kind. Use a strategy's GetDataService to get a service of a specific kind.
            return _dataServiceProvider.GetDefault(type);
        }
        private bool remoteWasConnected = false;

        public Service GetDefaultBusinessService<Service>() where Service : class, IBusinessService
        {
            return _dataServiceProvider.GetDefault<Service>();
        }
    }
}
