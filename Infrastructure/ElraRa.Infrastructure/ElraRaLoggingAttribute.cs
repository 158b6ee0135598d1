/*
 * Tags code with the ElraRaLogicalUnit given at construction, exposed read-only through
 * LogicalUnit. It can be applied several times and to any target.
 */
using ElraRa.Infrastructure.Logging.Entites;

namespace ElraRa.Infrastructure
{
    /// <summary>
    /// The [ElraRaLogging] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class ElraRaLoggingAttribute : Attribute
    {
        public ElraRaLogicalUnit LogicalUnit { get; }

        public ElraRaLoggingAttribute(ElraRaLogicalUnit logicalUnit)
        {
            LogicalUnit = logicalUnit;
        }
    }
}
