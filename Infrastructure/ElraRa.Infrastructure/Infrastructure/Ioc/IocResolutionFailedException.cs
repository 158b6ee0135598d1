namespace ElraRa.Infrastructure.Infrastructure.Ioc
{
    /// <summary>
    /// Nothing is registered under the name asked for.
    /// </summary>
    public class IocResolutionFailedException : Exception
    {
        public IocResolutionFailedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
