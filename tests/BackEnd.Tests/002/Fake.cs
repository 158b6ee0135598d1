using System.Reflection;

namespace BackEnd.Tests.Credentials
{
    /// <summary>
    /// Test double of an interface: properties keep the values given or set, methods answer from the given handlers
    /// (others give their type's default) and are recorded in Calls.
    /// </summary>
    public class Fake : DispatchProxy
    {
        private readonly Dictionary<string, object> _values = new();
        private readonly Dictionary<string, Func<object[], object>> _answers = new();

        public List<string> Calls { get; } = new();

        public static T Of<T>(object values = null, params (string Method, Func<object[], object> Answer)[] answers)
        {
            var proxy = Create<T, Fake>();
            var fake = (Fake)(object)proxy;
            foreach (var property in values?.GetType().GetProperties() ?? [])
            {
                fake._values[property.Name] = property.GetValue(values);
            }

            foreach (var answer in answers)
            {
                fake._answers[answer.Method] = answer.Answer;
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
            if (_answers.TryGetValue(method.Name, out var answer))
            {
                return answer(args);
            }

            return method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
        }
    }
}
