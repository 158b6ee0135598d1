namespace ElraRa.Infrastructure.Sms
{
    /// <summary>
    /// Hands an SMS to the SMS sending service.
    /// </summary>
    public interface ISmsMessageSender
    {
        void Send(string phoneNumber, string message);
    }
}
