/*
 * Declares a marker attribute that can record a logical unit.
 */
using ElraRa.Infrastructure.Logging.Entites;

namespace ElraRa.Infrastructure.AOP
{
    /// <summary>
    /// The [FullMethodLoggingAspect] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class FullMethodLoggingAspectAttribute : Attribute
    {
        /// <summary>
        /// Get-only, so it can be set only through the constructor argument, not as a named
        /// argument.
        /// </summary>
        public ElraRaLogicalUnit LogicalUnit { get; }

        /// <summary>
        /// Leaves LogicalUnit at its type's default value.
        /// </summary>
        public FullMethodLoggingAspectAttribute()
        {
        }

        public FullMethodLoggingAspectAttribute(ElraRaLogicalUnit logicalUnit)
        {
            LogicalUnit = logicalUnit;
        }
    }
}
