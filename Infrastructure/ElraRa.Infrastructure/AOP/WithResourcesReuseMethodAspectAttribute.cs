/*
 * Declares a marker attribute that requires a logical unit, given once when the attribute is
 * applied.
 */
using ElraRa.Infrastructure.Logging.Entites;

namespace ElraRa.Infrastructure.AOP
{
    /// <summary>
    /// The [WithResourcesReuseMethodAspect] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class WithResourcesReuseMethodAspectAttribute : Attribute
    {
        /// <summary>
        /// Get-only: the value comes only from the constructor argument, because a named argument
        /// would need a public setter.
        /// </summary>
        public ElraRaLogicalUnit LogicalUnit { get; }

        public WithResourcesReuseMethodAspectAttribute(ElraRaLogicalUnit logicalUnit)
        {
            LogicalUnit = logicalUnit;
        }
    }
}
