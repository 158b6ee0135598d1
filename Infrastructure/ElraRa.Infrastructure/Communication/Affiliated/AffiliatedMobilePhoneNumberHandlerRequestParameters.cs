/*
 * Carries an account, its new mobile phone number and its old numbers in local format.
 */
using ElraRa.Infrastructure.Interfaces.Notification;

namespace ElraRa.Infrastructure.Communication.Affiliated
{
    public class AffiliatedMobilePhoneNumberHandlerRequestParameters
    {
        public string Account { get; set; }
        public MobilePhoneNumberDto MobilePhoneNumber { get; set; }
        /// <summary>
        /// Initialized to an empty list, so a new instance can be appended to without a null check.
        /// </summary>
        public List<string> OldMobilePhoneNumbersInLocalFormat { get; set; } = new List<string>();
    }
}
