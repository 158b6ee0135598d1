namespace ElraRa.Infrastructure.AOP
{
    /// <summary>
    /// The [BaseResilienceAspect] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class BaseResilienceAspectAttribute : Attribute
    {
        public bool CircuitBreakerIsEnabled { get; set; }
    }
}
