namespace ElraRa.ServiceBroker.Infrastructure.Orchestration.Aspects.Logging
{
    /// <summary>
    /// The [LogMethodCall] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class LogMethodCallAttribute : Attribute
    {
        public bool OnlyRaiseExceptions { get; }

        public LogMethodCallAttribute(bool OnlyRaiseExceptions = false)
        {
            this.OnlyRaiseExceptions = OnlyRaiseExceptions;
        }
    }
}
