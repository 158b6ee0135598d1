namespace ElraRa.Infrastructure.Interfaces.Account
{
    public interface IAccountStatusHandler
    {
    }
}
