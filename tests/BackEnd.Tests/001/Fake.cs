using System.Reflection;
using Castle.MicroKernel.Registration;
using ElraRa.Infrastructure.Infrastructure.Ioc;

namespace BackEnd.Tests.Communications
{
    /// <summary>
    /// A test double of an interface: every call goes to the handler with the method's name and arguments (an out value is set in the array).
    /// </summary>
    public class Fake<T> : DispatchProxy where T : class
    {
        private Func<string, object[], object> _handler;

        public static T Of(Func<string, object[], object> handler)
        {
            var proxy = DispatchProxy.Create<T, Fake<T>>();
            ((Fake<T>)(object)proxy)._handler = handler;
            return proxy;
        }

        /// <summary>
        /// The double, registered as the default T (ahead of what the Host registered).
        /// </summary>
        public static T Use(Func<string, object[], object> handler)
        {
            var fake = Of(handler);
            IocManager.Instance.Container.Register(Component.For<T>().Instance(fake).IsDefault().Named(Guid.NewGuid().ToString()));
            return fake;
        }

        protected override object Invoke(MethodInfo targetMethod, object[] args) => _handler(targetMethod.Name, args);
    }
}
