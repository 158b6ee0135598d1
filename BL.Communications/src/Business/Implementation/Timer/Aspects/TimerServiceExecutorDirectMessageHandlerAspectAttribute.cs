namespace BL.Communications.Business.Implementation.Timer.Aspects
{
    /// <summary>
    /// The [TimerServiceExecutorDirectMessageHandlerAspect] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class TimerServiceExecutorDirectMessageHandlerAspectAttribute : Attribute
    {
    }
}
