/*
 * Contract for a set of account statuses with a default lookup, lookup by display name,
 * add-or-update, and a validation step before saving.
 */
namespace ElraRa.Infrastructure.Interfaces.Api;

public interface IAccountStatuses : IEnumerable<IAccountStatus>
{
    IAccountStatus GetDefault();
    void AddOrUpdate(IAccountStatus accountStatus);
    IAccountStatus GetBy(string displayName);
    void ValidateBeforeSave();
}
