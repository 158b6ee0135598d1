/*
 * Checks a phone number and a message. Each method returns a bool and gives a reduced form of its
 * input through an out parameter.
 */
namespace ElraRa.Infrastructure.Interfaces.Api
{
    public interface IAdlSendMessageFromPanelValidator
    {
        bool ValidatePhoneNumber(string phoneNumber, out string reducedPhoneNumber);
        bool ValidateMessage(string message, out string reducedMessage);
    }
}
