/*
 * A BaseServerException with only the parameterless constructor and no own members.
 */
namespace ElraRa.Infrastructure.Exceptions;

public class ServicePackageValidationException : BaseServerException
{
}
