namespace LORRITOR.Framework.Common.Infrastructure.Aspects
{
    /// <summary>
    /// The [Instrument] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class InstrumentAttribute : Attribute
    {
    }
}
