namespace ElraRa.Infrastructure.Communication.EventUploader
{
    public interface IEupDataAccess
    {
    }
}
