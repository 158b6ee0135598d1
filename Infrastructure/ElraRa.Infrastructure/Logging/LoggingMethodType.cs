/*
 * Two values, MethodEntry and MethodExit, numbered 0 and 1 by declaration order.
 */
namespace ElraRa.Infrastructure.Logging
{
    public enum LoggingMethodType
    {
        MethodEntry,
        MethodExit
    }
}
