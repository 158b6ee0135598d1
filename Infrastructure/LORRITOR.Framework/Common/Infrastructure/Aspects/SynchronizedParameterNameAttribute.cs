/*
 * Pairs a parameter name with a censored name; both are fixed when the attribute is applied and
 * are read-only afterwards. Since AllowMultiple is true, one target can carry several such pairs.
 */
namespace LORRITOR.Framework.Common.Infrastructure.Aspects
{
    /// <summary>
    /// The [SynchronizedParameterName] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class SynchronizedParameterNameAttribute : Attribute
    {
        public string ParameterName { get; }

        public string CensoredName { get; }

        public SynchronizedParameterNameAttribute(string parameterName, string censoredName)
        {
            ParameterName = parameterName;
            CensoredName = censoredName;
        }
    }
}
