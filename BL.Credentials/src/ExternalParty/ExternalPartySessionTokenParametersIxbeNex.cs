/*
 * Stores the IxbeNex provider's session-token settings, which is a single expiration length in
 * seconds. FillSessionTokenParameterDtoCollection writes it as a string entry in a parameter
 * collection. LoadFrom reads it back from that entry. ValidateToken rejects a session once its
 * issue time plus that length has passed.
 */
using System;
using ElraRa.Infrastructure.Enums.ExternalParty;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.IxbeNex;
using ElraRa.Infrastructure.JsonEntities;

namespace BL.Credentials.ExternalParty;

public class ExternalPartySessionTokenParametersIxbeNex : ExternalPartySessionTokenParameters, IExternalPartySessionTokenParametersIxbeNex
{
    #region Properties

    public override AuthenticationProviderTypesEnum AuthenticationProvider => AuthenticationProviderTypesEnum.IxbeNex;
    public int ExpirationSeconds { get; set; }

    #endregion
    
    #region Methods

    protected override void FillSessionTokenParameterDtoCollection(ExternalPartySessionTokenParameterDtoCollection parameters)
    {
        parameters.Add(new ExternalPartySessionTokenParameterDto(ExternalPartySessionTokenParameterTypesEnum.ExpirationSeconds, ExpirationSeconds.ToString()));
    }
    
    public override void LoadFrom(ExternalPartySessionTokenParameterDtoCollection sessionTokenParameterCollection)
    {
        var expirationSeconds = sessionTokenParameterCollection.Find(o => o.Key.Equals(ExternalPartySessionTokenParameterTypesEnum.ExpirationSeconds)).Value;
        // A value that is not a valid integer makes int.Parse throw.
        ExpirationSeconds = int.Parse(expirationSeconds);
    }
    
    public override void ValidateToken(IAdlSessionUser sessionUser)
    {
        // For example, with IssueTime 10:00:00 and ExpirationSeconds 3600, the session stays valid
        // through exactly 11:00:00 UTC and fails after that. A value of zero expires the session
        // as soon as its issue time has passed.
        if (sessionUser.IssueTime + TimeSpan.FromSeconds(ExpirationSeconds) < DateTime.UtcNow)
            throw new AuthorizationException("Token Expired") { Response = ResponseCode.ExternalPartyTokenExpired };
    }

    #endregion
}
