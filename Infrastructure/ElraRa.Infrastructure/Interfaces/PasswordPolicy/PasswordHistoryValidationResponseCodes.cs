namespace ElraRa.Infrastructure.Interfaces.PasswordPolicy
{
    public enum PasswordHistoryValidationResponseCodes
    {
        SUCCEED,
        FAILED_USED_OLD_PASSWORD
    }
}
