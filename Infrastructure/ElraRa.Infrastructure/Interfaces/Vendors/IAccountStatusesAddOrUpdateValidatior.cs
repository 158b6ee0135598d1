/*
 * Validates an account statuses object before it is added or updated.
 */
using ElraRa.Infrastructure.Interfaces.Api;

namespace ElraRa.Infrastructure.Interfaces.Vendors
{
    public interface IAccountStatusesAddOrUpdateValidatior
    {
        void Validate(IAccountStatuses accountStatuses);
    }
}
