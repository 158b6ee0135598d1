namespace ElraRa.Infrastructure.Interfaces.PasswordPolicy
{
    /// <summary>A password history check's answer; Allowed is another spelling of SUCCEED.</summary>
    public enum PasswordHistoryValidationResponseCodes
    {
        SUCCEED,
        FAILED_USED_OLD_PASSWORD,
        Allowed = SUCCEED
    }
}
