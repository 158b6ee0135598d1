namespace LORRITOR.Framework.Common.Infrastructure.Aspects
{
    /// <summary>
    /// The [Sensitive] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class SensitiveAttribute : Attribute
    {
    }
}
