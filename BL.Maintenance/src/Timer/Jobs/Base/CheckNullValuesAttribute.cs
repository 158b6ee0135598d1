namespace BL.Maintenance.Timer.Jobs.Base
{
    /// <summary>
    /// The [CheckNullValues] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class CheckNullValuesAttribute : Attribute
    {
    }
}
