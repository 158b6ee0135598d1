/*
 * Maps the BralatraSfdc provider's session token parameters to and from a DTO collection, carrying
 * only the external user id. FillSessionTokenParameterDtoCollection writes it under the
 * ExternalUserId key and LoadFrom reads that same key back, so the two must stay in step.
 */
using System;
using ElraRa.Infrastructure.Enums.ExternalParty;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.Bralatra;
using ElraRa.Infrastructure.Interfaces.Users;

namespace BL.Credentials.ExternalParty
{
    /// <summary>
    /// Token parameters for the BralatraSfdc provider, which carry the external user's id with the
    /// session token.
    /// </summary>
    public class ExternalPartySessionTokenParametersBralatraSfdc : ExternalPartySessionTokenParameters, IExternalPartySessionTokenParametersBralatraSfdc
    {
        public override AuthenticationProviderTypesEnum AuthenticationProvider
        {
            get { return AuthenticationProviderTypesEnum.BralatraSfdc; }
        }

        protected override void FillSessionTokenParameterDtoCollection(ExternalPartySessionTokenParameterDtoCollection parameters)
        {
            parameters.Add(new ExternalPartySessionTokenParameterDto(ExternalPartySessionTokenParameterTypesEnum.ExternalUserId, ExternalUserId));
        }

        public override void LoadFrom(ExternalPartySessionTokenParameterDtoCollection sessionTokenParameterCollection)
        {
            // Matches the entry by the ExternalUserId key and takes its Value directly, so the
            // collection is expected to hold that entry.
            ExternalUserId = sessionTokenParameterCollection.Find(o => o.Key.Equals(ExternalPartySessionTokenParameterTypesEnum.ExternalUserId))
                .Value;
        }

        /// <summary>
        /// Empty, so tokens for this provider pass validation whatever their issue time.
        /// </summary>
        public override void ValidateToken(IAdlSessionUser sessionUser)
        {
        }

        public string ExternalUserId { get; set; }
    }
}
