namespace LORRITOR.EnterpriseLibrary.Aspects.Logging.TimeDiff.Process
{
    /// <summary>
    /// The [TimeDiffProcessLogPostSharp] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class TimeDiffProcessLogPostSharpAttribute : Attribute
    {
    }
}
