/*
 * Parses a push type name, ignoring case; unknown names throw ArgumentException.
 */
namespace ElraRa.Infrastructure.Entites
{
    public static class PushTypesParser
    {
        public static PushTypes PraseFromString(string value) => (PushTypes)Enum.Parse(typeof(PushTypes), value, true);
    }
}
