namespace LORRITOR.Bumblebee.Common.Logging.Aspects
{
    /// <summary>
    /// The [MeasurementAspect] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class MeasurementAspectAttribute : Attribute
    {
    }
}
