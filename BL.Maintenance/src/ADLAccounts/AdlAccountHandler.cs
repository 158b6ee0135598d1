/*
 * Exposes account operations for sessions: listing a user's accounts, reading or deleting one
 * account, toggling emergency-phone edits, and updating an account's time zone or details. Each
 * public method hands the storage work to the panels data manager and rethrows any exception it
 * catches. The time-zone and update paths first require the caller to be a platform provider or to
 * hold master-caregiver privileges on the account. They then call
 * ManagePanelTimeZoneSettingConfiguration, which may send a time-zone command to the panel before
 * the stored value is written, so a failed panel command stops the database write.
 */
using PostSharp.Patterns.Diagnostics;
using System;
using System.Collections.Generic;
using ElraRa.Infrastructure.Entites.Account;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.PanelCommandSending;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.SystemParameters;
using ElraRa.Infrastructure.TimeZone;

namespace BL.Maintenance.ADLAccounts
{
    /// <summary>
    /// Holds no per-call state; all four collaborators arrive through the constructor and are
    /// shared by every method.
    /// </summary>
    public class AdlAccountHandler : IAdlAccountHandler
    {
        #region Attributes

        private readonly IPanelsDataManagerAdl _dalDataManagerAdl;
        private IAdlPanelHandler _panelHandler;
        private IPanelCommandSendingHandler _panelCommandSendingHandler;
        private ISystemParametersManager _systemParametersManager;

        #endregion

        #region Constructor

        public AdlAccountHandler(IPanelsDataManagerAdl dataManagerAdl,
            IAdlPanelHandler panelHandler,
            IPanelCommandSendingHandler panelCommandSendingHandler,
            ISystemParametersManager systemParametersManager)
        {
            _dalDataManagerAdl = dataManagerAdl;
            _panelHandler = panelHandler;
            _panelCommandSendingHandler = panelCommandSendingHandler;
            _systemParametersManager = systemParametersManager;
        }
        #endregion

        #region Public Methods


        /// <summary>
        /// Returns the data manager's result for the session user's id, filtered by the given
        /// caregiver types; the user must not be null because UserId is read directly.
        /// </summary>
        [Log(AttributeExclude = true, AttributePriority = -2147483648), Trace()]
        public IDictionary<string, IList<IInstallationAccountWithStatus>> GetAccounts(IAdlSessionUser user,
            IEnumerable<CareGiverType> careGiverTypes)
        {
            try
            {
                return _dalDataManagerAdl.GetUserAccounts(user.UserId, careGiverTypes);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        [Log(AttributeExclude = true, AttributePriority = -2147483648), Trace()]
        public IInstallationAccount GetUserAccount(string accountNumber)
        {
            try
            {
                return _dalDataManagerAdl.GetUserAccount(accountNumber);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        [Log(AttributeExclude = true, AttributePriority = -2147483648), Trace()]
        public void SetResidentTimeZone(IAdlSessionUser user, string accountNumber, string timeZone)
        {
            try
            {
                // Platform providers skip the per-account privilege check; because of the
                // short-circuiting OR, the data manager is only queried for other roles.
                if (user.Role == AdlUserRolesEnum.PlatformProvider || _dalDataManagerAdl.HasMasterCaregiverPrivileges(user, accountNumber))
                {

                    // The lookup's Value is used as the panel id for the time-zone handling below.
                    var accountModel = _dalDataManagerAdl.GetPanelIdByAccountIdentifier(accountNumber);
                    var panelTimeZoneSettingConfiguration = ManagePanelTimeZoneSettingConfiguration(accountNumber, accountModel.Value, timeZone, user.VendorId);
                    // Stores NewTimeZoneId whether or not the panel needed an update, unlike
                    // UpdateAccountInformation, which passes null when no update is needed.
                    _dalDataManagerAdl.SetResidentTimeZone(accountNumber, panelTimeZoneSettingConfiguration.NewTimeZoneId);
                }
                else
                {
                    // Callers without the role or privilege get InvalidSession and nothing is sent
                    // or stored.
                    throw new BaseServerException()
                    {
                        Response = ResponseCode.InvalidSession,
                        AdditionalDetails = "User not authorized"
                    };
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Asks the data manager for the panel's time-zone configuration, then acts only when the
        /// panel supports time zones and an update is needed; otherwise the configuration is
        /// returned untouched.
        /// </summary>
        private PanelTimeZoneSettingConfiguration ManagePanelTimeZoneSettingConfiguration(string accountNumber, int panelId, string timeZone, int vendorId)
        {
            try
            {
                var panelTimeZoneSettingConfiguration = _dalDataManagerAdl.GetPanelTimeZoneSettingConfiguration(accountNumber, panelId, timeZone);

                if (panelTimeZoneSettingConfiguration.IsPanelSupprtTimeZone && panelTimeZoneSettingConfiguration.IsUpdateTimeZoneNeeded)
                {
                    var timeZoneInformation = LORRITOR.TimeZone.TimeZoneService.GetDataById(panelTimeZoneSettingConfiguration.NewTimeZoneId);
                    // The interval is read per vendor under the TimeZone group and passed to the
                    // panel command as the time allowed to propagate the change.
                    _systemParametersManager.Get<int>(new SystemParameterKey("PanelTimeZoneChangeInterval", "TimeZone", vendorId.ToString()), out int timeIntervalToPropagateChangesToPanel);

                    // If the panel cannot receive commands, the AND short-circuits: no command is
                    // sent and no error is raised, so the caller still writes the new zone. Only
                    // an explicit Failure response from the command raises PanelTimeZoneSetError.
                    if (_panelCommandSendingHandler.CanPanelReceiveCommand(panelId) && _panelHandler.TimeZoneCommandSet(timeZoneInformation, accountNumber, timeIntervalToPropagateChangesToPanel, panelId, true) == ResponseCode.Failure)
                    {
                        throw new BaseServerException()
                        {
                            Response = ResponseCode.PanelTimeZoneSetError
                        };
                    }
                }
                return panelTimeZoneSettingConfiguration;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        [Log(AttributeExclude = true, AttributePriority = -2147483648), Trace()]
        public void UpdateAccountInformation(IAdlSessionUser user, IInstallationAccount account, PanelSupportedFeaturesDto supportedFeatures, IBaseAdlUser loggedUser)
        {
            try
            {
                if (user.Role == AdlUserRolesEnum.PlatformProvider || _dalDataManagerAdl.HasMasterCaregiverPrivileges(user, account.AccountNumber))
                {
                    // The requested zone comes from the account object itself, and the panel
                    // command, if any, is sent before the account row is updated.
                    var panelTimeZoneSettingConfiguration = ManagePanelTimeZoneSettingConfiguration(account.AccountNumber, account.PanelId, account.TimeZone, user.VendorId);
                    // For example, if the requested zone matches the current one,
                    // IsUpdateTimeZoneNeeded is false and null is passed, so the data manager
                    // receives no new zone id.
                    _dalDataManagerAdl.UpdateAccountInformation(user, account, panelTimeZoneSettingConfiguration.IsUpdateTimeZoneNeeded ? panelTimeZoneSettingConfiguration.NewTimeZoneId : (int?)null, supportedFeatures, loggedUser);
                }
                else
                {
                    throw new BaseServerException()
                    {
                        Response = ResponseCode.InvalidSession,
                        AdditionalDetails = "User not authorized"
                    };
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        [Log(AttributeExclude = true, AttributePriority = -2147483648), Trace()]
        public void UpdateAccountEmergencyPhoneModifications(string panelAccount, bool allowEmergencyPhoneModifications)
        {
            try
            {
                // No role or privilege check happens here; the flag is written for whatever
                // account number is given.
                _dalDataManagerAdl.UpdateAccountEmergencyPhoneModifications(panelAccount, allowEmergencyPhoneModifications);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        [Log(AttributeExclude = true, AttributePriority = -2147483648), Trace()]
        public ResponseCode DeleteAccount(string account, int vendor)
        {
            try
            {
                // The data manager's response code is returned to the caller unchanged.
                return _dalDataManagerAdl.DeleteAccount(account, vendor);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion
    }
}
