/*
 * Session-token parameters for phone registration. It fixes the provider to Registration and
 * stores, loads and checks nothing.
 */
using ElraRa.Infrastructure.Enums.ExternalParty;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.PhoneRegistration;
using ElraRa.Infrastructure.Interfaces.Users;

namespace BL.Credentials.ExternalParty
{
    public class ExternalPartySessionTokenParametersPhoneRegistration :
        ExternalPartySessionTokenParameters,
        IExternalPartySessionTokenParametersPhoneRegistration
    {

        #region public properties

        /// <summary>
        /// Registration, the provider under which phone-registration sessions are stored and read
        /// back.
        /// </summary>
        public override AuthenticationProviderTypesEnum AuthenticationProvider => AuthenticationProviderTypesEnum.Registration;
        #endregion

        #region protected methods
        /// <summary>
        /// Adds no entries, so ToSessionTokenParameterDtoCollection on this type returns an empty
        /// collection.
        /// </summary>
        protected override void FillSessionTokenParameterDtoCollection(ExternalPartySessionTokenParameterDtoCollection parameters)
        { }
        #endregion

        #region public methods

        /// <summary>
        /// The incoming collection is ignored, and no state changes because this type holds no
        /// fields.
        /// </summary>
        public override void LoadFrom(ExternalPartySessionTokenParameterDtoCollection sessionTokenParameterCollection)
        { }


        /// <summary>
        /// The body is empty, so no session user is ever rejected by this override, and it never
        /// throws.
        /// </summary>
        public override void ValidateToken(IAdlSessionUser sessionUser)
        { }
        #endregion
    }
}
