/*
 * Reads and updates a panel account across the panel, panel-user and CMS-user tables, and keeps
 * time-zone history and Panel_Info in step with it. UpdateAccountInformation is the main path. It
 * loads the three linked rows and validates the input. It then either rejects non-administrators
 * who touch protected fields or lets administrators write them, and saves once. Administrator
 * saves then copy serial, DTMF and SIM values into Panel_Info through a second context. Time-zone
 * changes close the open history row and start a new one, and the support flag is read or set by
 * account number.
 */
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Extenders;
using ElraRa.Infrastructure.Entites.Account;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.ADLHelpers;

namespace ElraRa.DataAccess;

public partial class PanelsDataManagerAdl : BaseDataAccess, IPanelsDataManagerAdl
{
    /// <summary>
    /// Looks the panel up by account number first and falls back to the panel id, so a blank or
    /// stale account still resolves when the id matches. If neither matches, it throws with the
    /// account-not-found code. The row comes from a context that is disposed on return.
    /// </summary>
    private CpTbl? GetCpTbl(string accountNumber, int? panelId)
    {
        using var context = new HC_DBEntities();
        var cpTbl = context.CpTbl.FirstOrDefault(ac => ac.Account == accountNumber) ??
                    context.CpTbl.FirstOrDefault(ac => ac.CpId == panelId);
        if (cpTbl == null)
        {
            var details = ResponseCode.TordaNixAccountNotFound + Environment.NewLine + accountNumber;
            throw new BaseServerException(details)
            {
                Response = ResponseCode.TordaNixAccountNotFound, AdditionalDetails = details
            };
        }

        return cpTbl;
    }

    public void UpdateAccountInformation(IAdlSessionUser user, IInstallationAccount account,
        int? newTimeZoneId, PanelSupportedFeaturesDto supportedFeatures, IBaseAdlUser loggedUser)
    {
        using var ctx = new HC_DBEntities();

        // This must run before the panel-user lookup, because a PanelId of zero is replaced below
        // with the id of the row found here.
        var cpTbl = GetCpTbl(account.AccountNumber, account.PanelId);

        if (account.PanelId == 0)
        {
            account.PanelId = cpTbl.CpId;
        }

        var cpusrTbl = GetCpUsrTbl(account.AccountNumber, account.PanelId);

        var cmsUserTbl = ctx.CmsUserTbl.FirstOrDefault(ci => ci.CmsUserId == cpusrTbl.iUsrId);

        // Home phones longer than 20 characters are rejected before anything is changed. Null or
        // empty values pass.
        if (!string.IsNullOrEmpty(account.HomePhone) && account.HomePhone.Length > 20)
        {
            var details = ResponseCode.TordaNixInvalidHomePhoneNumber + Environment.NewLine + account.HomePhone;
            throw new BaseServerException(details)
            {
                Response = ResponseCode.TordaNixInvalidHomePhoneNumber, AdditionalDetails = details
            };
        }

        if (cmsUserTbl == null)
        {
            var details = ResponseCode.TordaNixServiceProviderAccountNotFound + Environment.NewLine +
                          account.AccountNumber;
            throw new BaseServerException(details)
            {
                Response = ResponseCode.TordaNixServiceProviderAccountNotFound, AdditionalDetails = details
            };
        }

        // Non-administrators may not change protected fields. Each field that differs from the
        // stored value adds its name to a list. For example, a new SIM and a new DTMF code give
        // "SimNumber,DTMFCode" in the exception details.
        if (loggedUser is not IAdministratorAdlUser)
        {
            var changesBy = new List<string>();
            if (!cpTbl.SimNum.CompareWithOtherString(account.SimNumber))
            {
                changesBy.Add(nameof(IInstallationAccount.SimNumber));
            }

            if (!cpTbl.SerialNumber.CompareWithOtherString(account.PanelSerialNumber))
            {
                changesBy.Add(nameof(IInstallationAccount.PanelSerialNumber));
            }

            if (!cpTbl.SerialNumberCustomer.CompareWithOtherString(account.ServiceProviderSerialNumber))
            {
                changesBy.Add(nameof(IInstallationAccount.ServiceProviderSerialNumber));
            }

            // The DTMF code is only compared when one was supplied, so leaving it null never
            // counts as a change.
            if (account.DTMFCode != null)
            {
                if (cpTbl.iDtmfCode != account.DTMFCode)
                {
                    changesBy.Add(nameof(IInstallationAccount.DTMFCode));
                }
            }

            // The active-service flag is only compared when the features object carries a value,
            // and the name recorded for it is enableActiveService.
            if (supportedFeatures.HasValue)
            {
                if (cpTbl.SupportEpa != supportedFeatures.ActiveService)
                {
                    changesBy.Add(nameof(PanelSupportedFeaturesDto.enableActiveService));
                }
            }

            if (!cmsUserTbl.ResidentCode.CompareWithOtherString(account.ServiceProviderAccountNumber))
            {
                changesBy.Add(nameof(IInstallationAccount.ServiceProviderAccountNumber));
            }

            if (account.AllowEmergencyPhoneModifications != cpTbl.AllowEmergencyPhoneModifications)
            {
                changesBy.Add(nameof(IInstallationAccount.AllowEmergencyPhoneModifications));
            }

            if (changesBy.Any())
            {
                throw new BaseServerException
                {
                    Response = ResponseCode.TORDANIX_CUSTOMER_EXCEPTION,
                    AdditionalDetails = $"{string.Join(",", changesBy)}"
                };
            }
        }

        // Name, pets, notes, address and home phone can be changed by any user. The fields in the
        // block below only by administrators.
        cpTbl.HasPets = account.HasPets;
        cpTbl.Name = account.Name;
        if (loggedUser is IAdministratorAdlUser)
        {
            cpTbl.SimNum = account.SimNumber;
            cpTbl.LandlineNumber = account.LandlineNumber;
            cpTbl.SerialNumber = account.PanelSerialNumber;
            cpTbl.SerialNumberCustomer = account.ServiceProviderSerialNumber;
            cpTbl.AllowEmergencyPhoneModifications = account.AllowEmergencyPhoneModifications;
            cpTbl.iDtmfCode = account.DTMFCode ?? 1234;

            if (supportedFeatures.HasValue)
            {
                cpTbl.SupportEpa = supportedFeatures.ActiveService;
            }
        }

        cpusrTbl.InstallationNotes = account.InstallationNotes;

        if (newTimeZoneId.HasValue)
        {
            cpusrTbl.TimeZoneId = newTimeZoneId.Value;
            // The history is written through its own context and saved at once, separately from
            // the SaveChanges below.
            UpdateTimeZoneHistory(account.PanelId, newTimeZoneId.Value);
        }

        if (loggedUser is IAdministratorAdlUser)
        {
            // This rejects a service-provider account number already held by a different CMS user.
            // The user's own id is excluded, so keeping the current number passes.
            if (ctx.CmsUserTbl.FirstOrDefault(c =>
                    c.ResidentCode == account.ServiceProviderAccountNumber && c.CmsUserId != cmsUserTbl.CmsUserId) !=
                null)
            {
                var details = ResponseCode.TordaNixDuplicateServiceProviderAccount + Environment.NewLine +
                              account.ServiceProviderAccountNumber;
                throw new BaseServerException(details)
                {
                    Response = ResponseCode.TordaNixDuplicateServiceProviderAccount, AdditionalDetails = details
                };
            }

            cmsUserTbl.ResidentCode = account.ServiceProviderAccountNumber;
        }

        cmsUserTbl.HomeAddress = account.Address;
        cmsUserTbl.PhoneAtHome = account.HomePhone;

        // cpTbl was loaded by the context in GetCpTbl, so Update attaches it to ctx and marks it
        // modified before the single save.
        ctx.CpTbl.Update(cpTbl);
        ctx.CpUsrTbl.Update(cpusrTbl);
        ctx.CmsUserTbl.Update(cmsUserTbl);
        ctx.SaveChanges();

        if (loggedUser is IAdministratorAdlUser)
        {
            using (var commonContext = new HC_DBEntities())
            {
                //Update Panel_Info
                if (int.TryParse(cpTbl.Account, out var tordanixPanelId))
                {
                    var panelInfo = commonContext.Panel_Info.FirstOrDefault(p => p.Panel_ID == tordanixPanelId);
                    if (panelInfo != null)
                    {
                        panelInfo.Serial_Number = cpTbl.SerialNumber;
                        // The DTMF value is narrowed to short for the Panel_Info column.
                        panelInfo.CMS_DTMF_Code = (short)cpTbl.iDtmfCode!.Value;
                        panelInfo.GSM_SIM_Number_Voice = cpTbl.SimNum;
                    }

                    commonContext.Panel_Info.AddOrUpdate(panelInfo);
                    commonContext.SaveChanges();
                }
            }
        }
    }

    public void UpdateTimeZoneHistory(int panelId, int timeZoneId)
    {
        using var context = new HC_DBEntities();
        UpdateTimeZoneHistory(panelId, timeZoneId, context);
        context.SaveChanges();
    }

    /// <summary>
    /// Closes the panel's open history row (Ended null) at the current UTC time and adds a new open
    /// row starting at the same moment. Nothing is saved here, so the caller must call SaveChanges
    /// on ctx.
    /// </summary>
    public void UpdateTimeZoneHistory(int panelId, int timeZoneId, HC_DBEntities ctx)
    {
        var now = DateTimeService.Get(DateTimeProviderTypeEnum.Utc)!.Value;

        var currentPanelTimeZone = ctx.PanelTimeZoneHistory
            .FirstOrDefault(o => o.PanelId == panelId && o.Ended == null);

        if (currentPanelTimeZone != null)
        {
            currentPanelTimeZone.Ended = now;
        }

        ctx.PanelTimeZoneHistory.Add(new PanelTimeZoneHistory
        {
            PanelId = panelId,
            TimeZoneId = timeZoneId,
            Started = now,
            Ended = null
        });
    }

    /// <summary>
    /// Returns false when no panel has this account, so an unknown account reads as unsupported.
    /// </summary>
    public bool IsPanelSupportTimeZone(string panelAccount)
    {
        using var context = new HC_DBEntities();
        var panel = context.CpTbl.FirstOrDefault(o => o.Account == panelAccount);

        if (panel == null)
        {
            return false;
        }

        return panel.SupportTimeZone;
    }

    public void UpdateTimeZoneSupport(string panelAccount, bool isSupported)
    {
        using var context = new HC_DBEntities();
        var panel = context.CpTbl.FirstOrDefault(o => o.Account == panelAccount);
        // It saves only when the stored flag differs. An unknown account or an unchanged value
        // leaves the database untouched.
        if (panel != null && panel.SupportTimeZone != isSupported)
        {
            panel.SupportTimeZone = isSupported;
            context.SaveChanges();
        }
    }
}
