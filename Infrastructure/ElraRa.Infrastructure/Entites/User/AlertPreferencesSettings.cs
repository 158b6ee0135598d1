/*
 * One flag per alert kind. Each is bool?, so an unset value is null and can be told apart from an
 * explicit false; names stay lower camel case as they stand.
 */
namespace ElraRa.Infrastructure.Entites.User
{
    public class AlertPreferencesSettings
    {
        public bool? sos { get; set; }
        public bool? abnormalActivity { get; set; }
        public bool? smoke { get; set; }
        public bool? waterLeakage { get; set; }
        public bool? possibleFall { get; set; }
        public bool? doorOpen { get; set; }
        public bool? notAtHome { get; set; }
        public bool? presence { get; set; }
        public bool? excessiveActivity { get; set; }
        public bool? lowActivity { get; set; }
        public bool? unexpectedEntryExit { get; set; }
        public bool? extremeTemperature { get; set; }
        public bool? technical { get; set; }
        public bool? gas { get; set; }
    }
}
