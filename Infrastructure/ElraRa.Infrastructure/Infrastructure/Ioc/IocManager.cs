using Castle.MicroKernel.Registration;
using Castle.Windsor;

namespace ElraRa.Infrastructure.Infrastructure.Ioc
{
    /// <summary>
    /// The process-wide container: named components, resolved by interface and name.
    /// </summary>
    public class IocManager
    {
        private IWindsorContainer _container = new WindsorContainer();

        public static IocManager Instance { get; } = new IocManager();

        public IWindsorContainer Container => _container;

        /// <summary>
        /// Starts over with an empty container (the Host calls it before it registers the parts).
        /// </summary>
        public void Reset()
        {
            _container.Dispose();
            _container = new WindsorContainer();
        }

        public T Resolve<T>() => _container.Resolve<T>();

        public T Resolve<T>(string name)
        {
            try
            {
                var serviceName = ServiceName(typeof(T), name);
                return _container.Resolve<T>(_container.Kernel.HasComponent(serviceName) ? serviceName : name);
            }
            catch (Castle.MicroKernel.ComponentNotFoundException e)
            {
                throw new IocResolutionFailedException($"No {typeof(T).Name} registered as '{name}'", e);
            }
        }

        public T[] ResolveAll<T>() => _container.ResolveAll<T>();

        /// <summary>
        /// One shared instance, or (transient) a new one on every resolve, for objects a caller fills per call.
        /// </summary>
        public void RegisterType(Type serviceType, Type implementationType, string name = null, bool transient = false)
        {
            var registration = Component.For(serviceType).ImplementedBy(implementationType);
            registration = transient ? registration.LifestyleTransient() : registration.LifestyleSingleton();
            _container.Register(name == null ? registration : registration.Named(UniqueName(serviceType, name)));
        }

        public void RegisterInstance<T>(T instance, string name = null) where T : class
        {
            var registration = Component.For<T>().Instance(instance);
            _container.Register(name == null ? registration : registration.Named(UniqueName(typeof(T), name)));
        }

        /// <summary>
        /// Component names are one (case-insensitive) set for all services: a name another service already has is kept
        /// apart by its service, as Resolve looks it up.
        /// </summary>
        private string UniqueName(Type serviceType, string name) => _container.Kernel.HasComponent(name) ? ServiceName(serviceType, name) : name;

        private static string ServiceName(Type serviceType, string name) => $"{serviceType.FullName}/{name}";
    }
}
