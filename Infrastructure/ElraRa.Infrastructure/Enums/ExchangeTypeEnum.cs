/*
 * Message exchange kinds: Direct 0, Fanout 1, Topic 2, Headers 3.
 */
namespace ElraRa.Infrastructure.Enums
{
    public enum ExchangeTypeEnum
    {
        Direct,
        Fanout,
        Topic,
        Headers
    }
}
