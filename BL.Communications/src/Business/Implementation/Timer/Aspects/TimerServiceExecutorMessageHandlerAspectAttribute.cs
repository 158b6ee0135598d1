namespace BL.Communications.Business.Implementation.Timer.Aspects
{
    /// <summary>
    /// The [TimerServiceExecutorMessageHandlerAspect] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class TimerServiceExecutorMessageHandlerAspectAttribute : Attribute
    {
    }
}
