using ElraRa.Infrastructure.Interfaces.Notification;
using PhoneNumbers;

namespace ElraRa.Infrastructure.Utilities.PhoneNumber
{
    /// <summary>Phone numbers over libphonenumber; stored numbers are in E.164 form.</summary>
    public static class PhoneValidation
    {
        public static MobilePhoneNumberDto CreateMobilePhoneNumberDtoFromString(string e164Number)
        {
            var util = PhoneNumberUtil.GetInstance();
            var number = util.Parse(e164Number, null);
            return new MobilePhoneNumberDto
            {
                E164FormatNumber = util.Format(number, PhoneNumberFormat.E164),
                NationalNumber = number.NationalNumber.ToString()
            };
        }

        public static string GetPhoneNumberInNationalFormat(string e164Number)
        {
            var util = PhoneNumberUtil.GetInstance();
            return util.Format(util.Parse(e164Number, null), PhoneNumberFormat.NATIONAL);
        }
    }
}
