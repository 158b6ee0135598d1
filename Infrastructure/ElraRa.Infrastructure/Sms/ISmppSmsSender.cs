namespace ElraRa.Infrastructure.Sms
{
    /// <summary>
    /// Sends SMS through an SMPP gateway; Init connects and binds before the first Send.
    /// </summary>
    public interface ISmppSmsSender
    {
        void Init();

        bool Send(string phoneNumber, string message);

        void StopAndDispose();
    }
}
