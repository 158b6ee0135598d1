/*
 * Fetches the password policy configured for a user's vendor and checks a new password against it.
 * A password passes only when the policy's Validate returns 0. Any exception, such as a null user
 * or a missing policy, yields null or false instead of propagating. The panel and email overloads
 * do no lookup and return fixed values.
 */
using System;
using ElraRa.Infrastructure.Interfaces.PasswordPolicy;
using ElraRa.Infrastructure.Interfaces.Policies;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.JsonEntities;

namespace BL.Credentials.PasswordPolicy;

/// <summary>
/// Handler for password policy logic.
/// </summary>
public class PasswordPolicyHandler : IPasswordPolicyHandler
{
    private readonly IConfigurationPoliciesDataAccess _configurationPoliciesDataAccess;

    public PasswordPolicyHandler(IConfigurationPoliciesDataAccess configurationPoliciesDataAccess)
    {
        _configurationPoliciesDataAccess = configurationPoliciesDataAccess;
    }

    [Obsolete("Not used anymore- old imp")]
    public IPasswordPolicy GetPolicy(int panelId)
    {
        try
        {
            // Returns null regardless of panelId.
            return null;
        }
        catch (Exception ex)
        {
            return null;
        }
    }

    [Obsolete("Not used anymore- old imp")]
    public IPasswordPolicy GetPolicy(string email)
    {
        try
        {
            return null;
        }
        catch (Exception ex)
        {
            return null;
        }
    }

    [Obsolete("Not used anymore- old imp")]
    public ResponseCode Validate(int panelId, string newPassword)
    {
        // Returns Success for any panelId and password, without checking a policy.
        return ResponseCode.Success;
    }

    [Obsolete("Not used anymore- old imp")]
    public ResponseCode Validate(string email, string newPassword)
    {
        return ResponseCode.Success;
    }

    /// <summary>
    /// The policy is keyed only by user.VendorId; a null user or a failed lookup returns null.
    /// </summary>
    public IPasswordPolicy GetPolicy(IBaseAdlUser user)
    {
        try
        {
            var policy = _configurationPoliciesDataAccess.GetPasswordPolicyForVendor(user.VendorId);
            return policy;
        }
        catch (Exception ex)
        {
            return null;
        }
    }

    public bool Validate(IBaseAdlUser user, string newPassword)
    {
        try
        {
            // A null policy from GetPolicy throws here and is caught below, so a missing policy
            // fails validation.
            var result = GetPolicy(user).Validate(newPassword);
            return result == 0;
        }
        catch (Exception ex)
        {
            return false;
        }
    }
}
