/*
 * Whether reports and alerts go by SMS or email; each flag is nullable, with null meaning unset.
 */
namespace ElraRa.Infrastructure.Entites.User
{
    public class CommunicationMethodsSettings
    {
        public bool? sendReportsBySMS { get; set; }
        public bool? sendReportsByEmail { get; set; }
        public bool? sendAlertsBySMS { get; set; }
        public bool? sendAlertsByEmail { get; set; }
    }
}
