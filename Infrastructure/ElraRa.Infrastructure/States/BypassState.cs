/*
 * Declares no members; a variable holds 0 by default and another value only through a cast.
 */
namespace ElraRa.Infrastructure.States
{
    public enum BypassState
    {
    }
}
