namespace ElraRa.Infrastructure.Interfaces.PasswordPolicy
{
    /// <summary>Ok is 0: a valid password is recognised by a result of zero.</summary>
    public enum PasswordPolicyValidationResponseCodes
    {
        Ok = 0,
        UndefinedPassword,
        LengthTooShort,
        LengthTooLong,
        DoNotMeetComplexityGroupsPolicy
    }
}
