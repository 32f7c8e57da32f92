/*
 * Resolves business services and proxies by the requested type, building each one on first request
 * and caching it for later calls. Init creates the one static Instance, which stays null until
 * Init runs. Get looks first for a ProxyService subclass in the given service assembly, then in
 * this library's assembly, then for any implementation in the service assembly, and last asks the
 * optional IDataAccessService for a default. GetProxy runs only the two proxy searches. Every type
 * found is constructed with the command dispatcher as its single constructor argument, and both
 * lookups share one lock over both dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Eltetec.Common.DataAccess;
using Eltetec.Common.DataAccess.Commands;

namespace Eltetec.Common.Business
{
    /// <summary>
    ///     Simple data access dependency resolver.
    /// </summary>
    public class BusinessServiceProvider
    {
        /// <summary>
        /// Passed to the constructor of every service or proxy this provider builds.
        /// </summary>
        private ICommandDispatcher _commandDispatcher;
        /// <summary>
        /// Optional; when it is null, a Get that finds no type throws instead of falling back to a
        /// default service.
        /// </summary>
        private IDataAccessService _dataAccessService;
        private Assembly _serviceAssembly;
        /// <summary>
        /// Assembly holding this class, searched for proxies after the service assembly.
        /// </summary>
        private Assembly _localServiceAssembly;
        /// <summary>
        /// Each Init call replaces it, so services cached by an earlier instance are no longer
        /// reachable through it.
        /// </summary>
        public static BusinessServiceProvider Instance { get; private set; }

        public static void Init(Assembly businessServiceAssembly, ICommandDispatcher commandDispatcher, IDataAccessService dataAccessService = null)
        {
            Instance = new BusinessServiceProvider(businessServiceAssembly,commandDispatcher, dataAccessService);
        }

        /// <summary>
        ///     Map interface and implementation.
        /// </summary>
        private Dictionary<Type, IBusinessService> Services = new Dictionary<Type, IBusinessService>();

        /// <summary>
        /// Keyed by the requested type: the interface when filled from Get, the class when filled
        /// from GetProxy, so one proxy class can be built once under each key.
        /// </summary>
        private Dictionary<Type, ProxyService> Proxies = new Dictionary<Type, ProxyService>();

		#region /*	Services  */

        private bool _useCommandPattern = true;

        /// <summary>
        ///     Constructor.
        /// </summary>
        private BusinessServiceProvider(Assembly businessServiceAssembly, ICommandDispatcher commandDispatcher, IDataAccessService dataAccessService)
        {
            _localServiceAssembly = GetType().Assembly;
            _serviceAssembly = businessServiceAssembly;
            _commandDispatcher = commandDispatcher;
            _dataAccessService = dataAccessService;
        }


        private Type SearchProxyInAssembly(Type type, Assembly assembly)
        {
            // IsSubclassOf excludes ProxyService itself; when several types match, the first in
            // DefinedTypes order wins.
            return assembly.DefinedTypes.Where(p => type.GetTypeInfo().IsAssignableFrom(p) && p.IsSubclassOf(typeof(ProxyService))).Select((info => info.AsType())).FirstOrDefault();
        }

        private Type SearchBusinessImplementationInAssembly(Type type, Assembly assembly)
        {
            // Unlike the proxy search, any assignable type qualifies here, again taking the first
            // in definition order.
            return assembly.DefinedTypes.Where(p => type.GetTypeInfo().IsAssignableFrom(p)).Select((info => info.AsType())).FirstOrDefault();
        }

        private void RegisterBusiness<Service>() where Service : class, IBusinessService
        {
            Type type = typeof(Service);
            Type proxyType = SearchProxyInAssembly(type, _serviceAssembly);
            if (proxyType == null)
            {
                proxyType = SearchProxyInAssembly(type, _localServiceAssembly);
            }
            if (proxyType == null)
            {
                proxyType = SearchBusinessImplementationInAssembly(type, _serviceAssembly);
            }
			if (proxyType == null)
			{
				if (_dataAccessService != null)
				{
                    // A default service is cached in Services only, never in Proxies.
                    Services[type] = _dataAccessService.GetDefaultBusinessService<Service>();
                }
				else
				{
					throw new Exception("No proxy found for " + typeof(Service).Name + " service");
				}
				
			}
			else
			{
	            // Requires a public constructor accepting the dispatcher; without one, Activator
	            // throws MissingMethodException.
	            var instance = Activator.CreateInstance(proxyType, new object[] {_commandDispatcher});
	            Services[type] = instance as Service;
                var proxy = instance as ProxyService;
                // A proxy found through Get is also kept in Proxies under the interface key.
                if (proxy != null) Proxies[type] = proxy;
			}


        }

        /// <summary>
        /// Has no implementation or default fallback, so it throws when neither assembly holds a
        /// matching proxy.
        /// </summary>
        private void RegisterProxy<Service>() where Service : ProxyService
        {
            Type type = typeof(Service);
            Type proxyType = SearchProxyInAssembly(type, _serviceAssembly);
            if (proxyType == null)
            {
                proxyType = SearchProxyInAssembly(type, _localServiceAssembly);
            }
            if (proxyType == null)
            {
                throw new Exception("No proxy found for " + typeof(Service).Name + " service");
            }
            var instance = Activator.CreateInstance(proxyType, new object[] { _commandDispatcher });
            Proxies[type] = instance as ProxyService;
        }

        /// <summary>
        ///     Gets the specific service implementations.
        /// </summary>
        public Service Get<Service>() where Service : class, IBusinessService
        {
            Type t = typeof(Service);
            // Creation is lazy, under one lock for both dictionaries, since services are asked
            // for from pool threads too.
            lock (Proxies)
            {
                if (!Services.ContainsKey(t))
                {
                    RegisterBusiness<Service>();
                }
                // Later calls for the same type return this same cached instance.
                return Services[t] as Service;
            }
        }

        public Service GetProxy<Service>() where Service : ProxyService
        {
            Type t = typeof(Service);
            lock (Proxies)
            {
                if (!Proxies.ContainsKey(t))
                {
                    RegisterProxy<Service>();
                }
                return Proxies[t] as Service;
            }
        }

        #endregion
    }
}
