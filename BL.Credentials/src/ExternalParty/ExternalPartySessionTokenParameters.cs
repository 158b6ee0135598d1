/*
 * Base class for provider-specific session-token parameters. Subclasses choose the provider and
 * decide how the parameters are written to a parameter collection, read back from one and checked
 * against a session user.
 */
using ElraRa.Infrastructure.Enums.ExternalParty;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty;
using ElraRa.Infrastructure.Interfaces.Users;

namespace BL.Credentials.ExternalParty
{
    public abstract class ExternalPartySessionTokenParameters :
        IExternalPartySessionTokenParameters
    {

        #region public properties

        public abstract AuthenticationProviderTypesEnum AuthenticationProvider { get; }
        #endregion

        #region protected methods
        protected abstract void FillSessionTokenParameterDtoCollection(ExternalPartySessionTokenParameterDtoCollection parameters);
        #endregion

        #region public methods

        /// <summary>
        /// Each call builds a new collection and lets the subclass add entries to it. Callers never
        /// share or pass in a collection.
        /// </summary>
        public ExternalPartySessionTokenParameterDtoCollection ToSessionTokenParameterDtoCollection()
        {
            ExternalPartySessionTokenParameterDtoCollection parameters = new ExternalPartySessionTokenParameterDtoCollection();
            this.FillSessionTokenParameterDtoCollection(parameters);

            return parameters;
        }
        /// <summary>
        /// This is the reverse of FillSessionTokenParameterDtoCollection. A subclass reads back
        /// whatever entries it wrote there.
        /// </summary>
        public abstract void LoadFrom(ExternalPartySessionTokenParameterDtoCollection sessionTokenParameterCollection);

        /// <summary>
        /// Validation is left entirely to the subclass. The base class adds no checks of its own.
        /// </summary>
        public abstract void ValidateToken(IAdlSessionUser sessionUser);
        #endregion
    }


}
