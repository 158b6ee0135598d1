namespace ElraRa.Infrastructure.Interfaces.Helpers
{
    /// <summary>
    /// The current time of the given kind.
    /// </summary>
    public interface IDateTimeProvider
    {
        DateTime? Get(DateTimeProviderTypeEnum type);
    }
}
