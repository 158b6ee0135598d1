/*
 * Gives each password-policy field the same number as its BrokerConfigurationParameterTypes
 * member, so a cast from one enum to the other keeps the value and a stored parameter-type number
 * maps straight to a policy field; MaximunLength carries the number of Maximum.
 */
namespace ElraRa.DataAccess.Infra
{
    /// <summary>Password-policy parameter ids: the stored parameter-type numbers.</summary>
    public enum IdPasswordPolicyFields
    {
        Name = BrokerConfigurationParameterTypes.Name,
        MaximunLength = BrokerConfigurationParameterTypes.Maximum,
        MinimumLength = BrokerConfigurationParameterTypes.Minimum,
        ExpirationDays = BrokerConfigurationParameterTypes.Expiration,
        AboutToExpireDays = BrokerConfigurationParameterTypes.AboutToExpire,
        IsHistoryActive = BrokerConfigurationParameterTypes.IsHistoryActive,
        NumOfGenerations = BrokerConfigurationParameterTypes.HistoryGenerations,
        UserLockTimeInMinutes = BrokerConfigurationParameterTypes.LockTime,
        MaximumFailedLogins = BrokerConfigurationParameterTypes.MaximumFailedAttempts,
        CharGroupsMinimum = BrokerConfigurationParameterTypes.CharGroupsMinimum
    }
}
