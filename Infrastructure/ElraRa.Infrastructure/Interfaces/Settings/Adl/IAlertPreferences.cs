/*
 * Read-only alert choices, one for each alert kind, from SOS and possible falls to gas and
 * technical alerts. Each is a nullable bool, so null is a third state beside true and false.
 */
namespace ElraRa.Infrastructure.Interfaces.Settings.Adl
{
    public interface IAlertPreferences
    {
        bool? sos { get; }
        bool? abnormalActivity { get; }
        bool? smoke { get; }
        bool? waterLeakage { get; }
        bool? possibleFall { get; }
        bool? doorOpen { get; }
        bool? notAtHome { get; }
        bool? presence { get; }
        bool? excessiveActivity { get; }
        bool? lowActivity { get; }
        bool? unexpectedEntryExit { get; }
        bool? extremeTemperature { get; }
        bool? technical { get; }
        bool? gas { get; }
    }
}
