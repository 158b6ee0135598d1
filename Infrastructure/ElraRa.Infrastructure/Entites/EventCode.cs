/*
 * Declares no members, so only casts produce its values.
 */
namespace ElraRa.Infrastructure.Entites
{
    public enum EventCode
    {
    }
}
