namespace ElraRa.Infrastructure.Interfaces.Validations
{
    public interface IAllowedActionsValidatorHandler
    {
        bool IsAccountBelongsToVendor(int vendorId, string account);
        bool IsAccountStatusBelongsToVendor(int vendorId, string status);
    }
}
