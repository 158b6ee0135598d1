/*
 * Back-office operations driven by operator credentials: the panel ids visible to an operator,
 * admin and authentication checks, panel listings, and a panel's registration state.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Backoffice
{
    public interface IBackofficeDataManager
    {
        IList<int> GetValidatedPanels(string email, string password, BackOfficeSecurityCheck backOfficeSecurityCheck);
        /// <summary>
        /// Same credentials and security check as GetValidatedPanels, plus a search text.
        /// </summary>
        IList<int> GetPanelsBySearch(string email, string password, BackOfficeSecurityCheck backOfficeSecurityCheck, string searchPanel);
        bool IsCmsAdmin(string backofficeEmail, string backofficePassword);
        ValidationType AuthenticateBackofficeOperator(string userName, string password, int? panelId = null);
        bool IsUserAllowedToViewPanelInfo(string userName, string password, BackOfficeSecurityCheck securityCheck, int panelId);
        /// <summary>
        /// All three filters are optional and default to null.
        /// </summary>
        IList<PanelInfoExtended> GetAllPanels(int? groupId = null, DateTime? startDate = null, DateTime? endDate = null);
        PanelRegistrationState GetPanelRegistrationState(string serial, int maxIntervalSeconds);
    }
}
