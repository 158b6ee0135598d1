/*
 * One mobile number held as E.164 text, national number, plain phone number and country code.
 */
namespace ElraRa.Infrastructure.Interfaces.Notification
{
    public class MobilePhoneNumberDto
    {
        public string E164FormatNumber { get; set; }
        public string NationalNumber { get; set; }
        public string PhoneNumber { get; set; }
        public string CountryCode { get; set; }
    }
}
