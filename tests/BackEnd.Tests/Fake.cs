using System.Reflection;
using Castle.MicroKernel.Registration;
using ElraRa.Infrastructure.Infrastructure.Ioc;

namespace BackEnd.Tests
{
    /// <summary>
    /// Test double of an interface: properties keep the values given or set, other calls are recorded in Calls and answered by
    /// the handler (method name and arguments; an out value is set in the array), null or no answer giving the type's default.
    /// </summary>
    public class Fake : DispatchProxy
    {
        private readonly Dictionary<string, object> _values = new();
        protected Func<string, object[], object> _handler;

        public List<string> Calls { get; } = new();

        /// <summary>
        /// A double with the given property values and method answers.
        /// </summary>
        public static T Of<T>(object values = null, params (string Method, Func<object[], object> Answer)[] answers) where T : class
        {
            var proxy = Fake<T>.Of((name, args) => answers.LastOrDefault(a => a.Method == name).Answer?.Invoke(args));
            foreach (var property in values?.GetType().GetProperties() ?? [])
            {
                ((Fake)(object)proxy)._values[property.Name] = property.GetValue(values);
            }

            return proxy;
        }

        public static List<string> CallsOf(object proxy) => ((Fake)proxy).Calls;

        protected override object Invoke(MethodInfo method, object[] args)
        {
            if (method.Name.StartsWith("set_"))
            {
                _values[method.Name[4..]] = args[0];
                return null;
            }

            if (method.Name.StartsWith("get_") && _values.TryGetValue(method.Name[4..], out var value))
            {
                return value;
            }

            Calls.Add(method.Name);
            var type = method.ReturnType;
            return _handler(method.Name, args) ?? (type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null);
        }
    }

    /// <summary>
    /// A double of T answered by the handler, on its own or registered as the default T (ahead of what the Host registered).
    /// </summary>
    public class Fake<T> : Fake where T : class
    {
        public static T Of(Func<string, object[], object> handler)
        {
            var proxy = Create<T, Fake<T>>();
            ((Fake<T>)(object)proxy)._handler = handler;
            return proxy;
        }

        public static T Use(Func<string, object[], object> handler) => Register(Of(handler));

        public static T Register(T instance)
        {
            IocManager.Instance.Container.Register(Component.For<T>().Instance(instance).IsDefault().Named(Guid.NewGuid().ToString()));
            return instance;
        }
    }
}
