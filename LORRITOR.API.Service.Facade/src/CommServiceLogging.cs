namespace LORRITOR.API.Service.Facade
{
    /// <summary>
    /// A communication-service log entry, written by its text.
    /// </summary>
    public class CommServiceLogging
    {
    }
}
