namespace LORRITOR.Bumblebee.Events.ADL.Aspects
{
    /// <summary>
    /// The [AdlLogAndThrowAspect] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class AdlLogAndThrowAspectAttribute : Attribute
    {
    }
}
