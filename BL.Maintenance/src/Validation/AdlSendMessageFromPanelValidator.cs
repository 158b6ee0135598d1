/*
 * Reduces a phone number and a message by dropping unwanted characters rather than rejecting
 * input. Each method hands back the reduced text through its out parameter, and its return value
 * says whether that text fits a length limit.
 */
using System.Text;
using ElraRa.Infrastructure.Extenders;
using ElraRa.Infrastructure.Interfaces.Api;

namespace BL.Maintenance.Validation
{
    public class AdlSendMessageFromPanelValidator : IAdlSendMessageFromPanelValidator
    {
        public bool ValidatePhoneNumber(string phoneNumber, out string reducedPhoneNumber)
        {
            var StringBuilder = new StringBuilder(string.Empty);
            var phoneNumberChars = phoneNumber.ToCharArray();
            // A '+' is kept only in the first position, and anywhere else only '0' to '9' survive,
            // so "+1 (555) 010" becomes "+1555010" (8 characters, which passes).
            for (var i = 0; i < phoneNumberChars.Length; i++)
            {
                if (i == 0)
                {
                    if (phoneNumberChars[i] == '+' || IsDigit(phoneNumberChars[i]))
                    {
                        StringBuilder.Append(phoneNumberChars[i]);
                    }
                }
                else if (IsDigit(phoneNumberChars[i]))
                {
                    StringBuilder.Append(phoneNumberChars[i]);
                }
            }

            reducedPhoneNumber = StringBuilder.ToString();
            // A leading '+' counts toward the 15-character limit.
            return reducedPhoneNumber.Length <= 15;
        }

        public bool ValidateMessage(string message, out string reducedMessage)
        {
            var StringBuilder = new StringBuilder(string.Empty);
            var messageChars = message.ToCharArray();
            for (var i = 0; i < messageChars.Length; i++)
            {
                if (IsGSM7Bit(messageChars[i]))
                {
                    StringBuilder.Append(messageChars[i]);
                }
            }
            // The 84-character limit is checked on the ToBase64 result, not on the filtered text
            // itself.
            reducedMessage = StringBuilder.ToString().ToBase64();
            return reducedMessage.Length <= 84;
        }

        private static bool IsDigit(char c)
        {
            return '0' <= c && c <= '9';
        }

        private static bool IsGSM7Bit(char c)
        {
            // char is unsigned, so this keeps exactly the code points 0 to 127.
            return 0 <= c && c <= 127;
        }
    }
}
