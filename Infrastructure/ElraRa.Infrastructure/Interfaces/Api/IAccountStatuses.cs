namespace ElraRa.Infrastructure.Interfaces.Api;

public interface IAccountStatuses : IEnumerable<IAccountStatus>
{
    IAccountStatus GetDefault();
    void AddOrUpdate(IAccountStatus accountStatus);
    void ValidateBeforeSave();
}
