namespace LORRITOR.EnterpriseLibrary.Aspects.Logging.TimeDiff.Service
{
    /// <summary>
    /// The [TimeDiffServiceLogPostSharp] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class TimeDiffServiceLogPostSharpAttribute : Attribute
    {
    }
}
