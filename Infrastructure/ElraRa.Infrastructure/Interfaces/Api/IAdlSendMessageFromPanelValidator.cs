namespace ElraRa.Infrastructure.Interfaces.Api
{
    public interface IAdlSendMessageFromPanelValidator
    {
    }
}
