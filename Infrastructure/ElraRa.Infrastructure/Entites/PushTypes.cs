/*
 * Push types known to the code; its single member has the value zero.
 */
namespace ElraRa.Infrastructure.Entites
{
    public enum PushTypes
    {
        Elvelio
    }
}
