using ElraRa.Infrastructure.Logging.Entites;

namespace ElraRa.Infrastructure.Logging
{
    /// <summary>
    /// The logical units of the shared utilities.
    /// </summary>
    public static class EspLogicalUnits
    {
        public const ElraRaLogicalUnit Utilities = ElraRaLogicalUnit.Utilities;
    }
}
