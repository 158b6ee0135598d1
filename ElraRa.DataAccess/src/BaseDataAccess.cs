/*
 * Provides shared data-access steps for account provisioning, device pairing, policy acceptance,
 * device loading and panel search, all on top of the HC_DBEntities context. The write methods
 * build rows and link them to each other through navigation properties, then add them to the
 * context passed in. None of them calls SaveChanges, so every change stays pending until the
 * caller saves that context. CreateAccountAndChildren and UpdateAccountAndPairDevice are the entry
 * paths. They chain UpdateAccount, AddPanel, AddUser, AddDevice, AddMobileApplication and the EULA
 * helpers in dependency order, because each later row points at one created before it. The search
 * method only composes an IQueryable over vwPanelSearch, and nothing runs until the caller
 * enumerates it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using LinqKit;
using Microsoft.EntityFrameworkCore;
using NHibernate.Criterion;
using NHibernate.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.ADLHelpers;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Enums.Adl;
using ElraRa.Infrastructure.Enums.AdlEventModel;
using ElraRa.Infrastructure.Enums.Device;
using ElraRa.Infrastructure.Enums.User;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Device;
using ElraRa.Infrastructure.Interfaces.Device.Ext;
using ElraRa.Infrastructure.Interfaces.Eula;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.PoliciesAcceptance;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.JsonEntities;
using Microsoft.Extensions.Logging;
using NHibernate;
using NHibernate.Transform;
using PostSharp.Patterns.Diagnostics;
using Enum = System.Enum;

namespace ElraRa.DataAccess
{
    /// <summary>
    /// Base class whose protected helpers are shared by derived data-access classes. It holds no
    /// fields, so every call works only on the context and arguments it is given.
    /// </summary>
    public class BaseDataAccess
    {
        /// <summary>
        /// Walks the input as a tree. The account is upserted once. For each panel, its users are
        /// those whose PanelObjectNumberConnected equals the panel's object number. For each such
        /// user, its devices are those linked to both that user and that panel. Users or devices
        /// whose links match no panel are skipped without error. The response maps input object
        /// numbers to the created rows, so callers can read generated identifiers after saving.
        /// </summary>
        protected CreateAccountAndChildrenResponse CreateAccountAndChildren(
            IAddAccountAndChildren accountData,
            DateTime currentTimeUtc, HC_DBEntities ctx)
        {
            var res = new CreateAccountAndChildrenResponse();

            var accountNumber = accountData.AccountDetails.AccountNumber;
            // UpdateAccount has to run first because AddUser takes the account row and copies its
            // VendorId.
            var dbAccountRow = UpdateAccount(accountData.AccountDetails, currentTimeUtc,
                ctx);

            foreach (var panel in accountData.Panels)
            {
                // The panel row is created before its users because AddUser and AddDevice attach
                // to this row through navigation properties.
                var dbPanelRow = AddPanel(accountNumber, panel, ctx);

                res.PanelList.Add(panel.PanelObjectNumber, dbPanelRow);

                // The filter compares object numbers from the input only, never database ids, and
                // ToArray fixes the matching users before the loop starts.
                foreach (var user in accountData.Users.Where(o => o.PanelObjectNumberConnected == panel.PanelObjectNumber).ToArray())
                {
                    var userDbRow =  AddUser(dbAccountRow, dbPanelRow, user, ctx);

                    res.UserList.Add(user.UserObjectNumber, userDbRow);

                    // The index restarts at 1 for every user, for example 1, 2 and 3 for a user
                    // with three devices, then 1 again for the next user. The
                    // DeviceIndexObjectNumber key below still stays unique because it also holds
                    // the panel and user numbers. The same number goes to AddDevice as iDevRoomId.
                    int deviceIndex = 1;

                    foreach (var device in accountData.Devices.Where(o =>
                        o.UserObjectNumberConnected == user.UserObjectNumber
                        && o.PanelObjectNumberConnected == panel.PanelObjectNumber).ToArray())
                    {
                        var deviceDbRow = AddDevice(dbPanelRow, device, deviceIndex, currentTimeUtc, ctx);
                        
                        // The mobile application hangs off the user's CmsUserTbl row rather than
                        // the AccountUsers link, and joins the new installation through a
                        // MobileApplicationDevices row.
                        var mobileApplicationDeviceRow = AddMobileApplication(userDbRow.CmsUserTbl, deviceDbRow, device, currentTimeUtc, ctx);

                        res.DeviceList.Add(
                            new DeviceIndexObjectNumber(device.PanelObjectNumberConnected,
                                device.UserObjectNumberConnected, deviceIndex), mobileApplicationDeviceRow);

                        // Acceptance is recorded once per device, so a user with two devices gets
                        // two EulaHistory rows, each carrying that device's application
                        // identifier.
                        if (accountData.EulaAcceptanceData != null)
                        {
                            //For pre-existing users, we set the eula acceptance data after adding their mobile application
                            PreExistingUserAcceptEula(ctx, accountData.EulaAcceptanceData, userDbRow.CmsUserTbl, mobileApplicationDeviceRow.MobileApplication, currentTimeUtc);
                        }

                        deviceIndex++;
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Upserts by AccountNumber: an existing row is changed in place, otherwise a new one is
        /// built. VendorId and CreatedUtc are set only on creation, so an existing account keeps
        /// its vendor and creation time. Every field below is overwritten from the input, null
        /// values included.
        /// </summary>
        protected Accounts UpdateAccount(IAccount account, DateTime currentTimeUtc, HC_DBEntities ctx)
        {
            var accountRow = ctx.Accounts.FirstOrDefault(a => a.AccountNumber == account.AccountNumber);

            if (accountRow == null)
            {
                accountRow = new Accounts
                {
                    AccountNumber = account.AccountNumber,
                    VendorId = account.VendorId,
                    CreatedUtc = currentTimeUtc,
                };
            }

            // Status is stored as its Id, not as the status object.
            accountRow.Status = account.Status.Id;
            accountRow.ServicePackageId = account.ServicePackageId;
            accountRow.HasPets = account.HasPets;
            accountRow.Notes = account.Notes;
            accountRow.ServiceProviderAccountNumber = account.ServiceProviderAccountNumber;
            accountRow.UpdatedUtc = currentTimeUtc;
            accountRow.ComplianceNotificationInHours = account.ComplianceNotificationInHours;
            accountRow.ComplianceNotificationEnabled = account.ComplianceNotificationEnabled;




            // The row goes to AddOrUpdate in both cases, whether it was just built or loaded from
            // the context.
            ctx.Accounts.AddOrUpdate(accountRow);

            return accountRow;
        }

        /// <summary>
        /// Builds a new CpTbl row for the account number, with fixed defaults for the capability
        /// flags, SIM number and OfflineThreshold. Only serial number, DTMF code, service package
        /// and device type come from the input. int.Parse throws FormatException when DtmfCode is
        /// not a whole number, such as "12a", and OverflowException outside the Int32 range; either
        /// one aborts the whole CreateAccountAndChildren call. No check is made for an existing
        /// panel with the same serial number.
        /// </summary>
        protected CpTbl AddPanel(string accountNumber, IAccountPanel panel, HC_DBEntities ctx)
        {
            var cpRow = new CpTbl
            {
                Account = accountNumber,
                SerialNumber = panel.SerialNumber,
                SimNum = "999999999",
                iDtmfCode = int.Parse(panel.DtmfCode),
                SupportTimeZone = true,
                ImprovedAudioCodec = false,
                SupportsNewRFPowerAmplifier = false,
                SupportsNewBQPowerSupply = false,
                SupportDeviceSync = true,
                SupportEpa = true,
                AllowEmergencyPhoneModifications = true, 
                OfflineThreshold = 0,
                ControlPanelServicePackageId = (int) panel.PanelServicePackageId,
                DeviceType = (int) panel.PanelDeviceType,
            };


            ctx.CpTbl.Add(cpRow);



            return cpRow;
        }

        /// <summary>
        /// Creates an InstallationTbl row under the given panel. The input device type is converted
        /// to the activity type enum. That value, together with the hardware type, decides
        /// BaseDeviceType through DeviceTypeExtention.GetBaseDeviceType. index becomes iDevRoomId,
        /// and the callers here pass a counter starting at 1. RowId gets a fresh Guid string, and
        /// CreatedUtc and UpdatedUtc share the same timestamp.
        /// </summary>
        protected InstallationTbl AddDevice(CpTbl panel, IAccountDevice device, int index, DateTime now, HC_DBEntities ctx)
        {
            var actvtTypes = device.DeviceType.ToActvtTypes();
            var baseDeviceType = DeviceTypeExtention.GetBaseDeviceType(actvtTypes, device.HardwareDeviceType);

            var installationRow = new InstallationTbl
            {
                CpTbl = panel,
                iActivityDevId = (int)actvtTypes,
                iDevRoomId = index,
                sLabel = device.Label,
                iDeviceFamily = 2,
                RowId = Guid.NewGuid().ToString(),
                Serial = device.SerialNumber,
                CreatedUtc = now,
                UpdatedUtc = now,
                HardwareType = (int?)device.HardwareDeviceType,
                BaseDeviceType = (int?)baseDeviceType
            };



            ctx.InstallationTbl.Add(installationRow);

            return installationRow;
        }

        /// <summary>
        /// Creates the three rows that make a user part of an account: the CmsUserTbl profile, the
        /// CpUsrTbl per-panel alert and settings row, and the AccountUsers link joining account,
        /// panel and user. The rows reference each other through navigation properties, so no ids
        /// are needed before saving.
        /// </summary>
        protected AccountUsers AddUser(Accounts account, CpTbl panel, IAccountUser user,
            HC_DBEntities ctx)
        {
            // Writes this user's emergency setting onto the shared panel row, replacing the true
            // default set in AddPanel. When several users are added to one panel, the last one
            // processed decides the value.
            panel.AllowEmergencyPhoneModifications =
                user.DefaultEmergencyCallSettings.AllowEmergencyPhoneModifications;

            // Gender becomes true for Male and false for any other GenderType name; Enum.Parse
            // here is case-sensitive and throws ArgumentException on an unknown name. A blank
            // BirthDate gives null; otherwise DateTime.Parse reads it with the current culture and
            // throws FormatException when it cannot. CreationDate comes from DateTimeService, not
            // from a caller timestamp. PhoneAtHome joins country code and number with no
            // separator, so code 1 and number 5550100 become 15550100.
            var cmsUserRow = new CmsUserTbl
            {
                VendorId = account.VendorId,
                CmsUserName = user.UserName,
                Password = user.Password,
                FirstName = user.FirstName,
                LastName = user.LastName,
                MobileNum = user.CellPhone?.E164FormatNumber,
                SecurityLevelId = (int)user.UserType,
                Gender = !string.IsNullOrWhiteSpace(user.Gender)
                    ? (GenderType)Enum.Parse(typeof(GenderType),
                          user.Gender) ==
                      GenderType.Male
                    : (bool?)null,
                bDisable = false,
                BirthDate = !string.IsNullOrWhiteSpace(user.BirthDate)
                    ? DateTime.Parse(user.BirthDate)
                    : (DateTime?)
                    null,
                GeneralId = user.IdentificationNumber,
                LanguageID = user.LanguageId,
                CreationDate = DateTimeService.Get(DateTimeProviderTypeEnum.Utc).Value,
                ResidentCode = user.ResidentCode,
                Email = user.Email,
                HomeAddress = user.Address,
                PhoneAtHome = user.HomePhone == null
                    ? null
                    : $"{user.HomePhone.CountryCode}{user.HomePhone.PhoneNumber}",
                EnableCall = user.DefaultEmergencyCallSettings.EnableCall,
                PhoneNumberType = EmergencyPhoneNumberTypes.Primary.ToString(),
            };


            ctx.CmsUserTbl.Add(cmsUserRow);

            // The CpUsrTbl row copies each alert preference flag from the input one to one.
            // Surveillance, movement marker and bypass start off, and time zone id and offset are
            // stored as given.
            var cpUsrRow = new CpUsrTbl
            {
                CpTbl = panel,
                CmsUserTbl = cmsUserRow,
                bSurveillanceEn = 0,
                bMovmentMarkerEn = 0,
                iMvmtSpn = 1,
                iScenCnfigId = 1,
                bGetPanic = user.AlertPreferences.sos,
                bGetActvt = user.AlertPreferences.abnormalActivity,
                bGetSmoke = user.AlertPreferences.smoke,
                GetGasAlert = user.AlertPreferences.gas,
                bGetTech = user.AlertPreferences.technical,
                bGetWtLkge = user.AlertPreferences.waterLeakage,
                bGetFall = user.AlertPreferences.possibleFall,
                bGetDoor = user.AlertPreferences.doorOpen,
                bGetNtAtHm = user.AlertPreferences.notAtHome,
                bBypass = false,
                InstallationNotes = null,
                GetExcessiveActivityAlert = user.AlertPreferences.excessiveActivity,
                GetUnexpectedEntryExit = user.AlertPreferences.unexpectedEntryExit,
                GetExtremeTemperature = user.AlertPreferences.extremeTemperature,
                GetLowActivityAlert = user.AlertPreferences.lowActivity,
                GetPresenceAlert = user.AlertPreferences.presence,
                TimeZoneId = user.TimeZoneId,
                TimeZoneOffset = user.TimeZoneOffset
            };


            ctx.CpUsrTbl.Add(cpUsrRow);

            // The AccountUsers row is how other methods get from a user to its panel, as
            // UpdateAccountAndPairDevice does through AccountUsers.First().CpTbl.
            var accUserRow = new AccountUsers
            {
                Account = account,
                CpTbl = panel,
                CmsUserTbl = cmsUserRow
            };


            ctx.AccountUsers.Add(accUserRow);



            return accUserRow;
        }

        /// <summary>
        /// Creates a MobileApplications row for the user from the device metadata, plus a
        /// MobileApplicationDevices row linking it to the installation. The link row is returned so
        /// callers can reach both the application and the installation. PhoneNumber is copied from
        /// the user's MobileNum as it stands at this call.
        /// </summary>
        protected MobileApplicationDevices AddMobileApplication(CmsUserTbl dbUser, InstallationTbl dbDevice, IAccountDevice device, DateTime now, HC_DBEntities ctx)
        {
            var mobileAppRow = new MobileApplications
            {
                CmsUserTbl = dbUser,
                ApplicationType = device.ApplicationType,
                DeviceIdentifier = device.MobileDeviceId,
                UserAgent = device.MetaData.UserAgent,
                ApplicationVersion = device.MetaData.ApplicationVersion,
                DevicePlatform = device.MetaData.DevicePlatform,
                DeviceModel = device.MetaData.DeviceModel,
                DeviceVersion = device.MetaData.DeviceVersion,
                CreatedUtc = now,
                UpdatedUtc = now,
                PhoneNumber = dbUser.MobileNum,                
            };


            ctx.MobileApplications.Add(mobileAppRow);

            var res = new MobileApplicationDevices()
            {
                MobileApplication = mobileAppRow,
                InstallationTbl = dbDevice,
                CreatedUtc = now,
                UpdatedUtc = now,
            };

            ctx.MobileApplicationDevices.Add(res);

            return res;
        }

        /// <summary>
        /// Pairs a device with an existing user instead of creating an account. Only the first user
        /// and the first device of the input are used. First throws InvalidOperationException when
        /// either list is empty or when no CmsUserTbl row has the user's Id. Non-blank first name,
        /// last name and email overwrite the stored values; blank ones leave them unchanged.
        /// Returns the installation that the new mobile application is linked to.
        /// </summary>
        protected InstallationTbl UpdateAccountAndPairDevice(
            IAddAccountAndChildren accountData,
            DateTime currentTimeUtc, HC_DBEntities ctx)
        {
            var user = accountData.Users.First();
            var device = accountData.Devices.First();

            var dbUser = ctx.CmsUserTbl.First(o =>
                o.CmsUserId == user.Id);

            if (!string.IsNullOrWhiteSpace(user.FirstName))
            {
                dbUser.FirstName = user.FirstName;
            }

            if (!string.IsNullOrWhiteSpace(user.LastName))
            {
                dbUser.LastName = user.LastName;
            }

            if (!string.IsNullOrWhiteSpace(user.Email))
            {
                dbUser.Email = user.Email;
            }

            // The device is matched by serial number across all installations, so an installation
            // already known on any panel is reused.
            var dbInstallation =
                ctx.InstallationTbl.FirstOrDefault(o => o.Serial == device.SerialNumber);
            MobileApplicationDevices mad;

            if (dbInstallation != null)
            {
                // Reusing an installation is refused when its panel has any AccountUsers row for
                // another user. The BaseServerException then carries
                // DeviceModulePairedToDifferentUser as its response code.
                if (dbInstallation.CpTbl.AccountUsers.Any(o => o.CmsUserTbl.CmsUserId != dbUser.CmsUserId))
                {
                    throw new BaseServerException
                    {
                        Response = ResponseCode.DeviceModulePairedToDifferentUser
                    };
                }

                // The user's previous mobile applications and their links are removed. With false,
                // the installation rows are kept, because one of them may be the installation
                // reused here.
                DeleteUserMobileApplications(dbUser.MobileApplications.ToArray(), ctx, false);


                mad = AddMobileApplication(dbUser, dbInstallation, device, currentTimeUtc, ctx);
            }
            else
            {
                // With no matching installation, the old applications are removed together with
                // the installations they point at, and then a fresh installation is created.
                DeleteUserMobileApplications(dbUser.MobileApplications.ToArray(), ctx, true);


                // The new device goes on the panel of the user's first AccountUsers row, with
                // index 1.
                dbInstallation = AddDevice(dbUser.AccountUsers.First().CpTbl,
                    device, 1, currentTimeUtc, ctx);

                mad = AddMobileApplication(dbUser, dbInstallation, device, currentTimeUtc, ctx);

            }

            if (accountData.EulaAcceptanceData != null)
            {
                //For pre-existing users, we set the eula acceptance data after adding their mobile application
                PreExistingUserAcceptEula(ctx, accountData.EulaAcceptanceData, dbUser, mad.MobileApplication, currentTimeUtc);
            }

            return dbInstallation;
        }


        /// <summary>
        /// Removes each given mobile application with its device links, notification state and push
        /// info. The unpaired notifiers are called once per link, before that link is removed. The
        /// arrays are copies taken with ToArray, so removing entities from the context does not
        /// change what the loops walk over; both loops run from the last element to the first. With
        /// isRemoveDevice true, each linked installation and its PanelDeviceNotificationState rows
        /// are removed too.
        /// </summary>
        private void DeleteUserMobileApplications(MobileApplications[] mobileApplications, HC_DBEntities ctx, bool isRemoveDevice)
        {
            for (int i = mobileApplications.Length - 1; i >= 0; i--)
            {
                var mobileApplication = mobileApplications[i];

                var deviceInstallations = mobileApplication.MobileApplicationDevices.ToArray();
                for (int j = deviceInstallations.Length - 1; j >= 0; j--)
                {
                    var deviceInstallation = deviceInstallations[j];
                    // iCpId.Value throws InvalidOperationException when the installation has no
                    // panel id. Panel id and label are read here, before the installation may be
                    // removed below.
                    NotifyOnDeviceUnPaired(deviceInstallation.InstallationTbl.iCpId.Value, deviceInstallation.InstallationTbl.sLabel);

                    if (isRemoveDevice)
                    {
                        // The notification state rows are removed before the installation they
                        // reference.
                        var deviceNotificationState = ctx.PanelDeviceNotificationState.Where(o => o.DeviceId == deviceInstallation.InstallationTbl.iInstallationId);
                        ctx.PanelDeviceNotificationState.RemoveRange(deviceNotificationState);
                        ctx.InstallationTbl.Remove(deviceInstallation.InstallationTbl);
                    }

                    ctx.MobileApplicationDevices.Remove(deviceInstallation);
                }

                // The application's dependent rows are removed before the application row itself.
                ctx.MobileApplicationNotificationState.RemoveRange(mobileApplication.MobileApplicationNotificationState);
                ctx.MobileApplicationsPushInfo.RemoveRange(mobileApplication.MobileApplicationsPushInfo);
                ctx.MobileApplications.Remove(mobileApplication);
            }
        }



        /// <summary>
        /// Records a EULA acceptance for an existing user, tied to a specific mobile application.
        /// It gets a fresh mobile-application additional-data object from the factory and sets its
        /// identifier to the application's DeviceIdentifier. That object then replaces the
        /// AdditionalData of the caller's eulaAcceptanceData, so in a loop the caller's object ends
        /// up holding the last device's data. Unlike AcceptPolicy, no check for an existing
        /// matching acceptance is made, so every call adds a row.
        /// </summary>
        protected void PreExistingUserAcceptEula(HC_DBEntities ctx, IEulaAcceptanceData eulaAcceptanceData, CmsUserTbl preExistingUser, MobileApplications mobileApplication, DateTime currentTimeUtc)
        {
            //We only know the MobileApplicationIdentifier on Pairing device. For this reason we set it here and not in the
            //ClientDefaultPolicyAcceptanceProvider's implementation.
            var policyAcceptanceDataAdditionalData =
                PolicyAcceptanceDataAdditionalDataFactory.Get<IPolicyAcceptanceDataAdditionalDataMobileApplication>();
            policyAcceptanceDataAdditionalData.MobileApplicationIdentifier = mobileApplication.DeviceIdentifier;
            eulaAcceptanceData.AdditionalData = policyAcceptanceDataAdditionalData;

            // AcceptanceType comes from the new additional-data object's client type, not from any
            // value the caller set before this call.
            var eulaHistoryRow = new EulaHistory
            {
                CmsUserTbl = preExistingUser,
                Version = eulaAcceptanceData.Version,
                Acceptance = currentTimeUtc,
                AcceptanceType = eulaAcceptanceData.AdditionalData.AcceptanceClientType.ToDataBaseString(),
                PolicyAcceptanceType = eulaAcceptanceData.PoliciesAcceptanceType.ToDataBaseString()
            };

            SaveEula(ctx, eulaAcceptanceData.AdditionalData, eulaHistoryRow);
        }

        /// <summary>
        /// Adds a EulaHistory row only when no earlier acceptance matches on user, version, client
        /// type, policy type and every additional parameter. A repeat call with the same data
        /// therefore changes nothing.
        /// </summary>
        protected void AcceptPolicy(HC_DBEntities ctx, IPolicyAcceptanceDataBase acceptanceData,
            DateTime currentTimeUtc)
        {
            //If a matching EULA history is found, no action is required.
            var eulaHistoryRow = GetAcceptedEulaHistoryLatest(ctx, acceptanceData.User.UserId, acceptanceData.AdditionalData, acceptanceData.Version, acceptanceData.PoliciesAcceptanceType);

            if (eulaHistoryRow != null)
            {
                return;
            }

            // The new row sets UserId directly, while PreExistingUserAcceptEula links the
            // CmsUserTbl row instead.
            eulaHistoryRow = new EulaHistory
            {
                UserId = acceptanceData.User.UserId,
                Version = acceptanceData.Version,
                Acceptance = currentTimeUtc,
                AcceptanceType = acceptanceData.AdditionalData.AcceptanceClientType.ToDataBaseString(),
                PolicyAcceptanceType = acceptanceData.PoliciesAcceptanceType.ToDataBaseString()
            };

            SaveEula(ctx, acceptanceData.AdditionalData, eulaHistoryRow);
        }

        /// <summary>
        /// Attaches one additional-data row per parameter to the history row's collection, then
        /// adds the history row. Because the children hang off that navigation, the context tracks
        /// them together with the parent.
        /// </summary>
        private void SaveEula(HC_DBEntities ctx, IPolicyAcceptanceDataAdditionalData acceptanceAdditionalDataData, EulaHistory eulaHistoryRow)
        {
            foreach (var eulaHistoryAdditionalData in GetEulaHistoryAdditionalDataRows(acceptanceAdditionalDataData))
            {
                eulaHistoryRow.EulaHistoryAdditionalData.Add(eulaHistoryAdditionalData);
            }

            ctx.EulaHistory.Add(eulaHistoryRow);
        }

        /// <summary>
        /// Turns the additional-data object into one EulaHistoryAdditionalData row per parameter,
        /// each with a new Guid id and its key in database string form. The result of
        /// ToPolicyAcceptanceDtoCollection is cast to a List of
        /// PolicyAcceptanceDataAdditionalDataParameterDto, and that cast throws
        /// InvalidCastException for any other type. An object with no parameters yields an empty
        /// list.
        /// </summary>
        protected List<EulaHistoryAdditionalData> GetEulaHistoryAdditionalDataRows(
            IPolicyAcceptanceDataAdditionalData acceptanceAdditionalDataData)
        {
            var eulaHistoryAdditionalDataList = new List<EulaHistoryAdditionalData>();
            var acceptanceDataAsDtoCollection = acceptanceAdditionalDataData.ToPolicyAcceptanceDtoCollection();

            foreach (var acceptanceDataParameter in
                     (List<PolicyAcceptanceDataAdditionalDataParameterDto>)acceptanceDataAsDtoCollection)
            {
                var eulaHistoryAdditionalData = new EulaHistoryAdditionalData
                {
                    Id = Guid.NewGuid(),
                    ParameterKey = acceptanceDataParameter.Key.ToDataBaseString(),
                    ParameterValue = acceptanceDataParameter.Value
                };

                eulaHistoryAdditionalDataList.Add(eulaHistoryAdditionalData);
            }

            return eulaHistoryAdditionalDataList;
        }

        /// <summary>
        /// Finds the newest matching acceptance. User, version, client type and policy type are
        /// filtered in the database and loaded with ToList. The enum values are turned into strings
        /// first because the columns hold those strings. The additional parameters are then
        /// compared in memory by FilterEulaHistoryByAdditionalData. The row with the latest
        /// Acceptance time is returned, or null when none remain.
        /// </summary>
        protected EulaHistory GetAcceptedEulaHistoryLatest(HC_DBEntities ctx, int userId, IPolicyAcceptanceDataAdditionalData policyAcceptanceDataAdditionalData, string eulaVersion, PoliciesAcceptanceTypesEnum policiesAcceptanceType)
        {
            var acceptanceTypeAsDbValue = policyAcceptanceDataAdditionalData.AcceptanceClientType.ToDataBaseString();
            var policiesAcceptanceTypeDbValue = policiesAcceptanceType.ToDataBaseString();

            var matchingEulaHistoryWithSameClientUser = ctx.EulaHistory.Where(o =>
                o.CmsUserTbl.CmsUserId == userId && o.Version == eulaVersion &&
                o.AcceptanceType == acceptanceTypeAsDbValue && o.PolicyAcceptanceType == policiesAcceptanceTypeDbValue).ToList();


            var filteredMatchingEulaHistoryRowsByAdditionalData =
                FilterEulaHistoryByAdditionalData(matchingEulaHistoryWithSameClientUser,
                    policyAcceptanceDataAdditionalData);


            return filteredMatchingEulaHistoryRowsByAdditionalData
                .OrderByDescending(o => o.Acceptance).FirstOrDefault();
        }

        /// <summary>
        /// Keeps only the rows whose stored parameters pass CheckIsParametersMatch on the given
        /// additional data. For each row, its EulaHistoryAdditionalData children are turned back
        /// into DTOs, with each key parsed from its database string, inside a collection tagged
        /// with the row's Id. The input list is left unchanged, and a new list is returned with the
        /// remaining rows in their original order. For example, if two of three rows pass, the
        /// result holds those two.
        /// </summary>
        protected List<EulaHistory> FilterEulaHistoryByAdditionalData(List<EulaHistory> eulaHistoryRows,
            IPolicyAcceptanceDataAdditionalData policyAcceptanceDataAdditionalData)
        {
            var historyRecordsToDelete = new List<EulaHistory>();

            foreach (var eulaHistoryRow in eulaHistoryRows)
            {
                var latestAcceptanceParameters =
                    new PolicyAcceptanceDataAdditionalDataParameterDtoCollection
                    {
                        AcceptanceId = eulaHistoryRow.Id
                    };

                latestAcceptanceParameters.AddRange(eulaHistoryRow.EulaHistoryAdditionalData.Select(
                    eulaHistoryAdditionalData => new PolicyAcceptanceDataAdditionalDataParameterDto(
                        eulaHistoryAdditionalData.ParameterKey
                            .ToEulaAcceptanceParameterTypeFromDataBaseString(),
                        eulaHistoryAdditionalData.ParameterValue)));

                if (!policyAcceptanceDataAdditionalData.CheckIsParametersMatch(latestAcceptanceParameters))
                {
                    historyRecordsToDelete.Add(eulaHistoryRow);
                }
            }

            // Remove all records that should be deleted
            return eulaHistoryRows.Where(o => historyRecordsToDelete.Contains(o) == false).ToList();
        }

        /// <summary>
        /// Opens its own HC_DBEntities for the related-device and association lookups. The using
        /// declaration disposes it when the method returns, after all loading is done.
        /// </summary>
        protected IDeviceAdl LoadDeviceDetails(InstallationTbl installationTbl,
            InstallationTbl relatedDeviceRow = null)
        {
            using var ctx = new HC_DBEntities();
            return LoadDeviceDetails(ctx, installationTbl, relatedDeviceRow);
        }

        /// <summary>
        /// Builds an IDeviceAdl from the container and fills it from the row with DeviceDbHelper.
        /// The related device comes from relatedDeviceRow when given, otherwise it is looked up by
        /// iDevRelated when that is set. Each association is loaded by calling this method again on
        /// the associated device, so associations nest to any depth. The related device, by
        /// contrast, is filled with DeviceDbHelper only, without its own associations or related
        /// device.
        /// </summary>
        protected IDeviceAdl LoadDeviceDetails(HC_DBEntities ctx, InstallationTbl installationTbl,
            InstallationTbl relatedDeviceRow = null)
        {
            var installation = IocManager.Instance.Resolve<IDeviceAdl>();

            DeviceDbHelper.LoadDeviceDetails(installationTbl, installation);

            if (relatedDeviceRow == null)
            {
                if (installationTbl.iDevRelated.HasValue)
                {
                    relatedDeviceRow =
                        ctx.InstallationTbl.FirstOrDefault(o =>
                            o.iInstallationId == installationTbl.iDevRelated);
                }
            }

            var deviceAssociations = installationTbl.DeviceAssociationParentDevice;
            if (deviceAssociations != null)
            {
                foreach (var deviceAssociation in deviceAssociations)
                {
                    // The association type is matched to DeviceAssociationTypes through its string
                    // form. An entry that does not parse is skipped instead of failing the load.
                    if (Enum.TryParse(deviceAssociation.AssociationType.ToString(),
                        out DeviceAssociationTypes parsedAssociationType))
                    {
                        var associationDevice =
                            IocManager.Instance.Resolve<IDeviceAssociation>();
                        associationDevice.AssociationType = parsedAssociationType;
                        // The recursive call passes no related row, so the associated device's own
                        // iDevRelated lookup runs on the same context.
                        associationDevice.RelatedDevice = LoadDeviceDetails(ctx,
                            deviceAssociation.AssociatedDevice);

                        installation.DeviceAssociations.Add(associationDevice);
                    }
                }
            }

            if (relatedDeviceRow != null)
            {
                var relatedDevice = IocManager.Instance.Resolve<IDeviceAdl>();
                DeviceDbHelper.LoadDeviceDetails(relatedDeviceRow, relatedDevice);

                installation.RelatedDevice = relatedDevice;
            }

            return installation;
        }

        /// <summary>
        /// Resolves every registered IDeviceUnPairedNotifyExt and calls each in turn with the panel
        /// id and device label. An exception from one notifier stops the ones after it.
        /// </summary>
        protected void NotifyOnDeviceUnPaired(int panelId, string deviceLabel)
        {
            var nitifiers = IocManager.Instance.ResolveAll<IDeviceUnPairedNotifyExt>();

            foreach (var notifier in nitifiers)
            {
                notifier.Notify(panelId, deviceLabel);
            }
        }

        /// <summary>
        /// Works like NotifyOnDeviceUnPaired, but for IDevicePairedNotifyExt implementations.
        /// </summary>
        protected void NotifyOnDevicePaired(int panelId, string deviceLabel)
        {
            var nitifiers = IocManager.Instance.ResolveAll<IDevicePairedNotifyExt>();

            foreach (var notifier in nitifiers)
            {
                notifier.Notify(panelId, deviceLabel);
            }
        }

        /// <summary>
        /// Removes every MobileApplicationsPushInfo row of the given application. A null row makes
        /// the call do nothing.
        /// </summary>
        protected void UpdatePushTokenInfoOnPushTokenUpdating(HC_DBEntities ctx, MobileApplications mobileApplicationRow)
        {
            if (mobileApplicationRow == null)
            {
                return;
            }

            ctx.MobileApplicationsPushInfo.RemoveRange(mobileApplicationRow.MobileApplicationsPushInfo);
        }

        /// <summary>
        /// Upserts the panel's config set by PanelId alone; if several rows exist for the panel,
        /// FirstOrDefault picks one of them to update. A new row gets the panel id, then the same
        /// config set and timestamp as an existing one.
        /// </summary>
        protected void SetPanelConfigSet(HC_DBEntities ctx, int panelId,
            int configSetId, DateTime updatedTimeUtc)
        {
            var panelConfigSetRow = ctx.PanelConfigSet.FirstOrDefault(o => o.PanelId == panelId) ??
                                   new PanelConfigSet {PanelId = panelId};

            panelConfigSetRow.ConfigSetId = configSetId;
            panelConfigSetRow.UpdateDateUtc = updatedTimeUtc;

            ctx.PanelConfigSet.AddOrUpdate(panelConfigSetRow);
        }

        /// <summary>
        /// Does the same upsert keyed on both PanelId and rule definition type, stored as the
        /// string from ToDbString. Each rule type therefore keeps its own config set row per panel.
        /// </summary>
        protected void SetPanelConfigSet(HC_DBEntities ctx, int panelId,
            int configSetId, AdlRuleDefinitionTypeEnum ruleDefinitionType, DateTime updatedTimeUtc)
        {
            var ruleDefinitionTypeDbValue = ruleDefinitionType.ToDbString();

            var panelConfigSetRow = ctx.PanelConfigSet.FirstOrDefault(o => o.PanelId == panelId && o.RuleDefinitionType == ruleDefinitionTypeDbValue) ??
                                   new PanelConfigSet { PanelId = panelId, RuleDefinitionType = ruleDefinitionTypeDbValue };

            panelConfigSetRow.ConfigSetId = configSetId;
            panelConfigSetRow.UpdateDateUtc = updatedTimeUtc;

            ctx.PanelConfigSet.AddOrUpdate(panelConfigSetRow);
        }

        /// <summary>
        /// Builds the panel search query without running it. Single-value filters are applied as
        /// separate Where calls. Each list of alternatives (communication modules, communication
        /// status, and the account, serial, mobile and version ranges) becomes its own OR
        /// predicate. These are joined with AND into finalPredicate, which is applied last. A null
        /// or empty filter entry adds no condition.
        /// </summary>
        protected IQueryable<vwPanelSearch> GetPanelsByFilters(IPanelSearchFilter filters, HC_DBEntities ctx)
        {
            var finalPredicate = PredicateBuilder.New<vwPanelSearch>();
            // Starting with p => true lets each block below AND its predicate on, and keeps every
            // row when none of them applies.
            finalPredicate.Start(p => true);

            var query = ctx.vwPanelSearch.AsQueryable();
            
            if (filters.Groups != null && filters.Groups.Any())
            {
                // A panel matches when its vendor belongs to any selected group, and it is
                // returned once however many selected groups its vendor is in.
                query = (from x in query
                    where ctx.VendorVendorGroups.Any(grp =>
                        grp.VendorId == x.VendorId && filters.Groups.Contains(grp.VendorGroupId))
                    select x).AsQueryable();
            }

            // When the caller is limited to UserVendorIds, the requested vendors are first cut
            // down to that set, for example vendors 1, 2 and 5 with UserVendorIds 2, 5 and 7 keep
            // 2 and 5. This replaces filters.Vendors on the passed object. If no requested vendor
            // is allowed, the array is empty and nothing matches.
            if (filters.Vendors != null && filters.Vendors.Any())
            {
                if (filters.UserVendorIds != null)
                {
                    filters.Vendors = filters.Vendors.Where(o => filters.UserVendorIds.Contains(o)).ToArray();
                }

                query = query.Where(o => filters.Vendors.Contains(o.VendorId));
            }
            else if (filters.UserVendorIds != null)
            {
                // With no vendor filter, the user's own vendor list still restricts the results.
                query = query.Where(o => filters.UserVendorIds.Contains(o.VendorId));
            }

            if (filters.PanelIds != null && filters.PanelIds.Any())
            {
                query = query.Where(o => filters.PanelIds.Contains(o.CpId));
            }

            if (filters.PanelDeviceTypes != null && filters.PanelDeviceTypes.Any())
            {
                // Enum values are cast to int so they compare with the view's numeric DeviceType.
                query = query.Where(o => filters.PanelDeviceTypes.Select(z => (int) z).Contains(o.DeviceType));
            }

            if (filters.ServicePackages != null && filters.ServicePackages.Any())
            {
                query = query.Where(o => filters.ServicePackages.Contains(o.ServicePackageId));
            }

            if (!string.IsNullOrWhiteSpace(filters.UserName))
            {
                // UserName matches as a substring, not as an exact name.
                query = query.Where(o => o.UserName.Contains(filters.UserName));
            }

            // Each requested module value adds one OR branch, and 0 also matches a null column. So
            // modules 0 and 3 match OnboardCommunicationModules equal to 0, null or 3. The first
            // value starts the predicate and the rest are ORed on.
            if (filters.CommunicationModules != null && filters.CommunicationModules.Any())
            {
                var predicate = PredicateBuilder.New<vwPanelSearch>();
                for (var index = 0; index <= filters.CommunicationModules.Length - 1; index++)
                {
                    var mod = filters.CommunicationModules[index];

                    if (index == 0)
                    {
                        if (mod == 0)
                        {
                            predicate.Start(p => p.OnboardCommunicationModules == 0 || p.OnboardCommunicationModules == null);
                        }
                        else
                        {
                            // mod is declared inside the loop body, so each lambda captures its
                            // own value rather than the last one.
                            predicate.Start(p => (int) mod == p.OnboardCommunicationModules);
                        }
                    }
                    else
                    {
                        if (mod == 0)
                        {
                            predicate.Or(p => p.OnboardCommunicationModules == 0 || p.OnboardCommunicationModules == null);
                        }
                        else
                        {
                            predicate.Or(p => (int) mod == p.OnboardCommunicationModules);
                        }
                    }
                }

                finalPredicate.And(predicate);
            }

            // Status values map to column states. NotCommunication means both the offline-alert
            // time and the updated time are null. OfflineAlert means an alert time is set.
            // AtLeastOneCommunication means no alert time but an updated time. Selected states are
            // ORed, so choosing OfflineAlert and AtLeastOneCommunication returns panels that have
            // an alert, or an update with no alert.
            if (filters.PanelCommunicationStatus != null && filters.PanelCommunicationStatus.Any())
            {
                var predicate = PredicateBuilder.New<vwPanelSearch>();
                if (filters.PanelCommunicationStatus.Contains(CommunicationStatusEnum.NotCommunication))
                {
                    predicate.Start(o => o.PanelOnlineStateOfflineAlertSentUtc == null &&
                                         o.PanelOnlineStateUpdatedUTC == null);
                }

                if (filters.PanelCommunicationStatus.Contains(CommunicationStatusEnum.OfflineAlert))
                {
                    predicate = predicate == null
                        ? predicate.Start(o => o.PanelOnlineStateOfflineAlertSentUtc != null)
                        : predicate.Or(o => o.PanelOnlineStateOfflineAlertSentUtc != null);
                }

                if (filters.PanelCommunicationStatus.Contains(CommunicationStatusEnum.AtLeastOneCommunication))
                {
                    predicate = predicate == null
                        ? predicate.Start(o => o.PanelOnlineStateOfflineAlertSentUtc == null &&
                                               o.PanelOnlineStateUpdatedUTC != null)
                        : predicate.Or(o => o.PanelOnlineStateOfflineAlertSentUtc == null &&
                                            o.PanelOnlineStateUpdatedUTC != null);
                }

                finalPredicate.And(predicate);
            }


            // Each account range adds one OR branch: with To it matches From through To inclusive,
            // without To it matches From exactly. Ranges 100 to 199 and 500 with no To match
            // accounts 150 and 500 but not 200.
            if (filters.AccountRanges != null && filters.AccountRanges.Any())
            {
                var predicateToUse = PredicateBuilder.New<vwPanelSearch>();
                for (var index = 0; index <= filters.AccountRanges.Count - 1; index++)
                {
                    // range is declared inside the loop, so each lambda captures its own range
                    // rather than the last one.
                    var range = filters.AccountRanges[index];

                    if (index == 0)
                    {
                        if (range.To.HasValue)
                        {
                            predicateToUse.Start(p => p.intAccountNumber >= range.From && p.intAccountNumber <= range.To);
                        }
                        else
                        {
                            predicateToUse.Start(p => p.intAccountNumber == range.From);
                        }
                    }
                    else
                    {
                        if (range.To.HasValue)
                        {
                            predicateToUse.Or(p => p.intAccountNumber >= range.From && p.intAccountNumber <= range.To);
                        }
                        else
                        {
                            predicateToUse.Or(p => p.intAccountNumber == range.From);
                        }
                    }
                }

                finalPredicate.And(predicateToUse);
            }

            // Serial number ranges follow the same inclusive-or-exact rule on intSerialNumber.
            if (filters.SerialNumberRanges != null && filters.SerialNumberRanges.Any())
            {
                var predicateToUse = PredicateBuilder.New<vwPanelSearch>();
                for (var index = 0; index <= filters.SerialNumberRanges.Count - 1; index++)
                {
                    var range = filters.SerialNumberRanges[index];

                    if (index == 0)
                    {
                        if (range.To.HasValue)
                        {
                            predicateToUse.Start(p => p.intSerialNumber >= range.From && p.intSerialNumber <= range.To);
                        }
                        else
                        {
                            predicateToUse.Start(p => p.intSerialNumber == range.From);
                        }
                    }
                    else
                    {
                        if (range.To.HasValue)
                        {
                            predicateToUse.Or(p => p.intSerialNumber >= range.From && p.intSerialNumber <= range.To);
                        }
                        else
                        {
                            predicateToUse.Or(p => p.intSerialNumber == range.From);
                        }
                    }
                }

                finalPredicate.And(predicateToUse);
            }

            // Mobile number ranges use the same inclusive-or-exact rule on MobilNumber.
            if (filters.MobilePhoneNumberRanges != null && filters.MobilePhoneNumberRanges.Any())
            {
                var predicateToUse = PredicateBuilder.New<vwPanelSearch>();
                for (var index = 0; index <= filters.MobilePhoneNumberRanges.Count - 1; index++)
                {
                    var range = filters.MobilePhoneNumberRanges[index];

                    if (index == 0)
                    {
                        if (range.To.HasValue)
                        {
                            predicateToUse.Start(p => p.MobilNumber >= range.From && p.MobilNumber <= range.To);
                        }
                        else
                        {
                            predicateToUse.Start(p => p.MobilNumber == range.From);
                        }
                    }
                    else
                    {
                        if (range.To.HasValue)
                        {
                            predicateToUse.Or(p => p.MobilNumber >= range.From && p.MobilNumber <= range.To);
                        }
                        else
                        {
                            predicateToUse.Or(p => p.MobilNumber == range.From);
                        }
                    }
                }

                finalPredicate.And(predicateToUse);
            }

            // Version ranges use the same inclusive-or-exact rule on cpVersion.
            if (filters.VersionNumberRanges != null && filters.VersionNumberRanges.Any())
            {
                var predicateToUse = PredicateBuilder.New<vwPanelSearch>();
                for (var index = 0; index <= filters.VersionNumberRanges.Count - 1; index++)
                {
                    var range = filters.VersionNumberRanges[index];

                    if (index == 0)
                    {
                        if (range.To.HasValue)
                        {
                            predicateToUse.Start(p => p.cpVersion >= range.From && p.cpVersion <= range.To);
                        }
                        else
                        {
                            predicateToUse.Start(p => p.cpVersion == range.From);
                        }
                    }
                    else
                    {
                        if (range.To.HasValue)
                        {
                            predicateToUse.Or(p => p.cpVersion >= range.From && p.cpVersion <= range.To);
                        }
                        else
                        {
                            predicateToUse.Or(p => p.cpVersion == range.From);
                        }
                    }
                }

                finalPredicate.And(predicateToUse);
            }
            

            // The combined predicate is applied once, after the Where calls above. The caller gets
            // an unexecuted IQueryable that it can still sort or page.
            query = query.Where(finalPredicate);
            return query;
        }
    }
}
