/*
 * A BaseServerException built from a message; it adds no members.
 */
namespace ElraRa.Infrastructure.Exceptions;

public class AdlConfigFileCreationValidationException : BaseServerException
{
    public AdlConfigFileCreationValidationException(string message) : base(message)
    {
    }
}
