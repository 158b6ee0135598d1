/*
 * Declares a marker attribute that requires a logical unit.
 */
using ElraRa.Infrastructure.Logging.Entites;

namespace ElraRa.Infrastructure.AOP
{
    /// <summary>
    /// The [WithResourcesMethodAspect] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class WithResourcesMethodAspectAttribute : Attribute
    {
        /// <summary>
        /// Get-only, so the logical unit must be passed as the constructor argument, because named
        /// arguments need a setter.
        /// </summary>
        public ElraRaLogicalUnit LogicalUnit { get; }

        public WithResourcesMethodAspectAttribute(ElraRaLogicalUnit logicalUnit)
        {
            LogicalUnit = logicalUnit;
        }
    }
}
