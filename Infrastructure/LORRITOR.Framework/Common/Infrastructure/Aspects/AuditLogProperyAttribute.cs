namespace LORRITOR.Framework.Common.Infrastructure.Aspects
{
    /// <summary>
    /// The [AuditLogPropery] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class AuditLogProperyAttribute : Attribute
    {
    }
}
