/*
 * Two choices for a caught exception: swallow it, or handle it.
 */
namespace ElraRa.Infrastructure.Aspects
{
    public enum ExceptionHandlingStrategy
    {
        Swallow,
        Handle
    }
}
