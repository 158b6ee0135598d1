/*
 * A BaseServerException with only the parameterless constructor, so no custom message.
 */
namespace ElraRa.Infrastructure.Exceptions;

public class DeviceTypeValidationException : BaseServerException
{
}
