namespace BL.Maintenance.Timer.Jobs.Base
{
    /// <summary>
    /// The [TimerJobException] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class TimerJobExceptionAttribute : Attribute
    {
    }
}
