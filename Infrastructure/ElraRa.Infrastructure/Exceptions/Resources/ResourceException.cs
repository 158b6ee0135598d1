/*
 * Wraps an inner exception with a message; derives from Exception, not BaseServerException.
 */
namespace ElraRa.Infrastructure.Exceptions.Resources;

public class ResourceException : Exception
{
    public ResourceException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
