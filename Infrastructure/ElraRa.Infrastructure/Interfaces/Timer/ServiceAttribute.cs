namespace ElraRa.Infrastructure.Interfaces.Timer
{
    /// <summary>
    /// The [Service] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class ServiceAttribute : Attribute
    {
        public Type ServiceType { get; }

        public ServiceAttribute(Type serviceType)
        {
            ServiceType = serviceType;
        }
    }
}
