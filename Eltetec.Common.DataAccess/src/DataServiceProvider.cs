/*
 * Holds the added providers and the services created for them. Services are keyed by provider kind
 * (remote or local) and by service interface. Classes marked with DataAccessServiceAttribute are
 * found by scanning assemblies. Each is created with its provider, and the strategies later look
 * it up by kind or by interface.
 */
namespace Eltetec.Common.DataAccess
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Newtonsoft.Json.Serialization;
    using Eltetec.Common.Helpers;

    public class DataServiceProvider
    {
        /// <summary>
        /// Keyed by (RemoteDataProvider or LocalDataProvider, service interface). The first service
        /// registered under a key is kept.
        /// </summary>
        Dictionary<Tuple<Type, Type>, IDataService> Services = new Dictionary<Tuple<Type, Type>, IDataService>();
        /// <summary>
        /// Keyed by the exact runtime type of the provider, so at most one provider of each
        /// concrete class can be added.
        /// </summary>
        Dictionary<Type, DataProvider> _providers = new Dictionary<Type, DataProvider>();
        private Assembly _serviceAssembly;

        public DataServiceProvider(Assembly serviceAssembly)
        {
            _serviceAssembly = serviceAssembly;
        }

        public void AddProvider(DataProvider provider)
        {
            if (provider != null)
            {
                // Null providers are ignored. Dictionary.Add throws ArgumentException when a
                // provider of the same concrete type was already added.
                _providers.Add(provider.GetType(), provider);
            }
        }

        public void RegisterAllServices()
        {
            // Scans the library's own assembly first, so for the same key its services take the
            // slot before those of the app assembly.
            RegisterAllServices(GetType().Assembly);
            RegisterAllServices(_serviceAssembly);
        }

        public void RegisterAllServices(Assembly assembly)
        {
            foreach (var type in assembly.DefinedTypes)
            {
                // With inherit set to true, a class also picks up the attribute from its base
                // classes. Only the first attribute found is used.
                var attributes = type.GetCustomAttributes(typeof(DataAccessServiceAttribute), true) as DataAccessServiceAttribute[];
                if (attributes.Length > 0)
                {
                    RegisterService(attributes[0].ServiceInterface, attributes[0].ProviderType, type.AsType());
                }
            }
        }

        public void RegisterService(Type serviceInterface, Type providerType, Type serviceType)
        {
            // A service whose provider type has not been added is skipped without error; a later
            // RegisterAllServices call can create it.
            if (_providers.ContainsKey(providerType))
            {
                var provider = _providers[providerType];
                var service = Activator.CreateInstance(serviceType, new object[] { provider }) as IDataService;

                // Walks up from the provider's base class to the first RemoteDataProvider or
                // LocalDataProvider. For example, XMLFileProvider gives the key
                // (LocalDataProvider, interface) and WebContentProvider gives (RemoteDataProvider,
                // interface).
                Type key = providerType.BaseType;
                while (key != typeof(RemoteDataProvider) && key != typeof(LocalDataProvider))
                {
                    key = key.BaseType;
                }

                var id = new Tuple<Type, Type>(key, serviceInterface);

                // Repeated scans and duplicate registrations leave the existing instance in place;
                // the newly created service is dropped.
                if (!Services.ContainsKey(id))
                {
                    Services.Add(id, service);
                }
            }
        }

        public IDataService Get<Provider>(Type service) where Provider : IDataProvider
        {
            try
            {
                // Provider must be exactly RemoteDataProvider or LocalDataProvider to match a key.
                // A missing key is logged and the dictionary's KeyNotFoundException is thrown
                // again.
                return Services[new Tuple<Type, Type>(typeof(Provider), service)];
            }
            catch (Exception ex)
            {
                string message = "Service doesn't exist : " + typeof(Provider).ToString() + ", " + service;
                Logger.Debug(message);
                throw ex;
            }
        }

        public IDataService GetDefault(Type serviceType)
        {
            // Returns the first service whose runtime type implements or derives from the
            // requested type. When both kinds match, the one returned depends on the order of
            // dictionary enumeration.
            foreach (var value in Services.Values)
            {
                if (serviceType.IsAssignableFrom(value.GetType()))
                {
                    return value;
                }
            }
            throw new InvalidOperationException("Service doesn't exist :" + serviceType);
        }

        public Service GetDefault<Service>() where Service : class, IBusinessService
        {
            return GetDefault(typeof(Service)) as Service;
        }

        public bool HasProvider(Type providerType)
        {
            foreach (DataProvider provider in _providers.Values)
            {
                // Checks the provider's own type and each of its base types, so an abstract base
                // such as RemoteDataProvider matches its subclasses.
                for (Type p = provider.GetType(); p != null; p = p.BaseType)
                {
                    if (p == providerType)
                        return true;
                }
            }
            return false;
        }


        public void Configure<ProviderType>(Dictionary<string, object> config) where ProviderType : IDataProvider
        {
            foreach (IDataProvider provider in _providers.Values)
            {
                // Configures every provider whose type or base type equals ProviderType, so
                // configuring a base class reaches all its subclasses.
                for (Type p = provider.GetType(); p != null; p = p.BaseType)
                {
                    if (p == typeof(ProviderType))
                        provider.Configure(config);
                    
                }
            }
        }
    

        public void ConfigureService<ServiceType>(Dictionary<string, object> config) where ServiceType : IDataService
        {
            foreach (var service in Services.Values)
            {
                // Only an exact runtime type match is configured; subclasses and interfaces are
                // not matched.
                if (service.GetType() == typeof(ServiceType))
                {
                    service.Configure(config);
                }
            }
        }
    }
}
