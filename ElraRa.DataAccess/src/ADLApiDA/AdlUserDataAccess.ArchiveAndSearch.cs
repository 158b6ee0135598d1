/*
 * Moves user and sharing rows from the live context into archive entity sets, fills the panel and
 * account parts of a user response from a UnionUsers record, and runs a filtered user search. The
 * archive helpers only queue an insert in ctxArchive and a delete in ctx; no SaveChanges call is
 * made here, so nothing reaches either database until the caller saves both contexts. The search
 * merges two sets into one list sorted by CmsUserId. The first holds security level 3 users, each
 * paired with its panel rows. The second holds level 1 or 2 users, and it is returned only when at
 * least one filter field is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElraRa.DataAccess;
using ElraRa.Infrastructure.Utilities;
using ElraRa.DataAccess.Archive;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.DataAccess.User;
using Microsoft.EntityFrameworkCore;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.DataAccess.ADLDbModel;
using Microsoft.EntityFrameworkCore;
using ILogger = Microsoft.Extensions.Logging.ILogger;
using System.Data;
using System.Data.SqlClient;
using System.Reflection.Metadata;

#nullable enable
namespace ElraRa.DataAccess.ADLApiDA
{
    public partial class AdlUserDataAccess : BaseDataAccess , IADLUserDataAccess
    {

        /// <summary>
        /// Copies every column listed below from the live user row into a new archive entity, adds
        /// it to the archive context and marks the live row for deletion. A column added to
        /// CmsUserTbl must also be copied here, or its archive property keeps the type's default
        /// value.
        /// </summary>
        private void CopyCmsUserTbToArchive(CmsUserTbl cmsUserTblrow , HC_DBEntities ctx , ArchiveHC_DBEntities ctxArchive)
        {
            // The archive row takes over the live CmsUserId rather than a new key, so an archived
            // user can still be matched by its original id.
            CmsUserTblArchive cmsUserTblArchive = new CmsUserTblArchive();
            cmsUserTblArchive.CmsUserId = cmsUserTblrow.CmsUserId;
            cmsUserTblArchive.VendorId = cmsUserTblrow.VendorId;
            cmsUserTblArchive.CmsUserName = cmsUserTblrow.CmsUserName;
            cmsUserTblArchive.Photo = cmsUserTblrow.Photo;
            cmsUserTblArchive.Password = cmsUserTblrow.Password;
            cmsUserTblArchive.SecurityLevelId = cmsUserTblrow.SecurityLevelId;
            cmsUserTblArchive.FirstName = cmsUserTblrow.FirstName;
            cmsUserTblArchive.LastName = cmsUserTblrow.LastName;
            cmsUserTblArchive.BirthDate = cmsUserTblrow.BirthDate;
            cmsUserTblArchive.Gender = cmsUserTblrow.Gender;
            cmsUserTblArchive.CountryId = cmsUserTblrow.CountryId;
            cmsUserTblArchive.Provience = cmsUserTblrow.Provience;
            cmsUserTblArchive.ZipCode = cmsUserTblrow.ZipCode;
            cmsUserTblArchive.Email = cmsUserTblrow.Email;
            cmsUserTblArchive.HomeAddress = cmsUserTblrow.HomeAddress;
            cmsUserTblArchive.PhoneAtHome = cmsUserTblrow.PhoneAtHome;
            cmsUserTblArchive.MobileNum = cmsUserTblrow.MobileNum;
            cmsUserTblArchive.bDisable = cmsUserTblrow.bDisable;
            cmsUserTblArchive.bEnDbgRprts = cmsUserTblrow.bEnDbgRprts;
            cmsUserTblArchive.GeneralId = cmsUserTblrow.GeneralId;
            cmsUserTblArchive.LanguageID = cmsUserTblrow.LanguageID;
            cmsUserTblArchive.CreationDate = cmsUserTblrow.CreationDate;
            cmsUserTblArchive.RemovalDate = cmsUserTblrow.RemovalDate;
            cmsUserTblArchive.LastUpdateDate = cmsUserTblrow.LastUpdateDate;
            cmsUserTblArchive.ResidentCode = cmsUserTblrow.ResidentCode;
            cmsUserTblArchive.MobileModeOnDesktop = cmsUserTblrow.MobileModeOnDesktop;
            cmsUserTblArchive.IsReadOnly = cmsUserTblrow.IsReadOnly;
            cmsUserTblArchive.EnableCall = cmsUserTblrow.EnableCall;
            cmsUserTblArchive.EmergencyPhoneNumber = cmsUserTblrow.EmergencyPhoneNumber;
            cmsUserTblArchive.PhoneNumberType = cmsUserTblrow.PhoneNumberType;
            cmsUserTblArchive.PasswordExpiredState = cmsUserTblrow.PasswordExpiredState;
            // Add and Remove only change tracked entity state in their own contexts, so their
            // order does not matter until each context is saved.
            ctxArchive.CmsUserTblArchive.Add(cmsUserTblArchive);
            ctx.CmsUserTbl.Remove(cmsUserTblrow);
        }
        /// <summary>
        /// Does the same as the single-row copy for each sharing row in the list: one archive
        /// entity added and one live delete queued per element. An empty list queues nothing.
        /// </summary>
        private void CopyShareInfTbToArchive(List<ShareInfTbl> shareInfTbls , HC_DBEntities ctx , ArchiveHC_DBEntities ctxArchive)
        {
            foreach (var shareInfTbl in shareInfTbls)
            {
                ShareInfTblArchive shareInfTblArchive = new ShareInfTblArchive();

                shareInfTblArchive.ShareInfId = shareInfTbl.ShareInfId;
                shareInfTblArchive.PatientId = shareInfTbl.PatientId;
                shareInfTblArchive.ShareUserId = shareInfTbl.ShareUserId;
                shareInfTblArchive.PassCode = shareInfTbl.PassCode;
                shareInfTblArchive.SharingLvl = shareInfTbl.SharingLvl;
                shareInfTblArchive.GUID = shareInfTbl.GUID;
                shareInfTblArchive.bGetPanic = shareInfTbl.bGetPanic;
                shareInfTblArchive.bGetActvt = shareInfTbl.bGetActvt;
                shareInfTblArchive.bGetSmoke = shareInfTbl.bGetSmoke;
                shareInfTblArchive.bGetWtLkge = shareInfTbl.bGetWtLkge;
                shareInfTblArchive.bGetFall = shareInfTbl.bGetFall;
                shareInfTblArchive.bGetDoor = shareInfTbl.bGetDoor;
                shareInfTblArchive.bGetNtAtHm = shareInfTbl.bGetNtAtHm;
                shareInfTblArchive.bGetTech = shareInfTbl.bGetTech;
                shareInfTblArchive.AlertNotificationSMS = shareInfTbl.AlertNotificationSMS;
                shareInfTblArchive.AlertNotificationEmail = shareInfTbl.AlertNotificationEmail;
                shareInfTblArchive.DailyReportSMS = shareInfTbl.DailyReportSMS;
                shareInfTblArchive.DailyReportEmail = shareInfTbl.DailyReportEmail;
                shareInfTblArchive.GetExcessiveActivityAlert = shareInfTbl.GetExcessiveActivityAlert;
                shareInfTblArchive.GetUnexpectedEntryExit = shareInfTbl.GetUnexpectedEntryExit;
                shareInfTblArchive.GetExtremeTemperature = shareInfTbl.GetExtremeTemperature;
                shareInfTblArchive.CareGiverType = shareInfTbl.CareGiverType;
                shareInfTblArchive.GetPresenceAlert = shareInfTbl.GetPresenceAlert;
                shareInfTblArchive.GetLowActivityAlert = shareInfTbl.GetLowActivityAlert;
                shareInfTblArchive.SendReportsBySMS = shareInfTbl.SendReportsBySMS;
                shareInfTblArchive.SendReportsByEmail = shareInfTbl.SendReportsByEmail;
                shareInfTblArchive.GetGasAlert = shareInfTbl.GetGasAlert;
                ctxArchive.ShareInfTblArchive.Add(shareInfTblArchive);
                // The live row is deleted only in its own context, so it stays pending until ctx
                // is saved.
                ctx.ShareInfTbl.Remove(shareInfTbl);
            }
        }

        /// <summary>
        /// Needs userResponse.PanelDetails to be non-null. Missing or unparsable panel values fall
        /// back to defaults here instead of failing.
        /// </summary>
        private void SetPanelInfo(IGetUserResponse userResponse, UnionUsers user)
        {
            // iDtmfCode is held as text. For example, "1234" parses to 1234. Null, empty or
            // non-numeric text, such as the String.Empty that the search gives level 1 and 2
            // users, becomes 0.
            if (int.TryParse(user.iDtmfCode, out var dtmfCode))
            {
                userResponse.PanelDetails.DTMFCode = dtmfCode;
            }
            else
            {
                userResponse.PanelDetails.DTMFCode = 0;
            }

            userResponse.PanelDetails.PanelSerialNumber = user.SerialNumber;
            userResponse.PanelDetails.ServiceProviderSerialNumber = user.ServiceProviderAccountNumber;
            userResponse.PanelDetails.SimNumber = user.SimNum;
            userResponse.PanelDetails.SupportDeviceSync = user.SupportDeviceSync;
            // A null TimeZone becomes the text of the type's default value rather than an empty
            // string.
            userResponse.PanelDetails.TimeZone = $"{user.TimeZone.GetValueOrDefault()}";

            // When the record has no panel device type, DeviceType is left as it already was on
            // PanelDetails.
            if (user.PanelDeviceType.HasValue)
            {
                userResponse.PanelDetails.DeviceType = user.PanelDeviceType.Value;
            }
        }

        /// <summary>
        /// Needs both AccountInfo and AccountInfo.Status to be non-null. A null HasPets maps to
        /// false and a null ServicePackageId maps to 0.
        /// </summary>
        private void SetAccountInfo(IGetUserResponse userResponse, UnionUsers user)
        {
            userResponse.AccountInfo.AccountNumber = user.accountNumber;
            userResponse.AccountInfo.Status.DisplayName = user.Name;
            userResponse.AccountInfo.HasPets = user.HasPets.GetValueOrDefault();
            userResponse.AccountInfo.Notes = user.Notes;
            userResponse.AccountInfo.ServiceProviderAccountNumber = user.ServiceProviderAccountNumber ;
            userResponse.AccountInfo.ServicePackageId = user.ServicePackageId.GetValueOrDefault();
            userResponse.AccountInfo.EnableActiveService = user.SupportEpa;
        }

        /// <summary>
        /// Each optional filter field narrows the result only when it is set. A UserId counts as
        /// set when it is neither null nor 0, and a string counts as set when it is neither null
        /// nor empty. An unset field makes its clause true. Vendor is always required, and disabled
        /// users are always excluded.
        /// </summary>
        private List<UnionUsers> SelecMatchWholeWordtUnionUsers(IUserFilter userFilter , HC_DBEntities ctx)
        {

            var cmList = ctx.CmsUserTbl.Where(e =>
                                                                                      ((userFilter.UserId != null && userFilter.UserId != 0 && e.CmsUserId == userFilter.UserId) || (userFilter.UserId == null || userFilter.UserId == 0)) &&
                                                                                      ((!string.IsNullOrEmpty(userFilter.IdentificationNumber) && e.GeneralId == userFilter.IdentificationNumber.Trim()) || string.IsNullOrEmpty(userFilter.IdentificationNumber)) &&
                                                                                      ((!string.IsNullOrEmpty(userFilter.Email) && e.Email.Trim().ToLower() == userFilter.Email) || string.IsNullOrEmpty(userFilter.Email)) &&
                                                                                      ((!string.IsNullOrEmpty(userFilter.UserName) && e.CmsUserName == userFilter.UserName) || string.IsNullOrEmpty(userFilter.UserName)) &&
                                                                                      e.VendorId == userFilter.Vendor &&
                                                                                      e.bDisable == false &&
                                                                                      e.SecurityLevelId == 3).AsEnumerable();

            // For each level 3 user, CpUsrTbl is queried by user id and then CpTbl by each link's
            // iCpId, so every user costs separate database queries. One record is produced per
            // user and panel pair. A user with no link or no panel drops out, and a user with two
            // panels appears twice. Gender maps false to Female and any other value to Male, and
            // SupportEpa maps null to false. The Union adds level 1 and 2 users under the same
            // filters, except that when no filter field is set, the negated all-empty clause
            // removes them all. That means an unfiltered search returns only level 3 users that
            // have panels. These users carry empty strings and false for every panel field.
            var CareGivers = (from cm in cmList
                              from cu in ctx.CpUsrTbl.Where(p => p.iUsrId == cm.CmsUserId).AsEnumerable()
                              from cp in ctx.CpTbl.Where(n => n.CpId == cu.iCpId).AsEnumerable()
                              select new { cm ,cp }).Select(a =>
                              new UnionUsers
                              {
                                  VendorId = a.cm.VendorId,
                                  CmsUserId = a.cm.CmsUserId,
                                  CmsUserName = a.cm.CmsUserName,
                                  GeneralId = a.cm.GeneralId,
                                  UserType = GetAdlUserRolesEnum(a.cm.SecurityLevelId).ToString(),
                                  CareGiver = CareGiverType.None,
                                  FirstName = a.cm.FirstName,
                                  LastName = a.cm.LastName,
                                  Gender = a.cm.Gender == false ? GenderType.Female : GenderType.Male,
                                  BirthDate = a.cm.BirthDate,
                                  Email = a.cm.Email,
                                  HomeAddress = a.cm.HomeAddress,
                                  PhoneAtHome = a.cm.PhoneAtHome,
                                  MobileNum = a.cm.MobileNum,
                                  LanguageID = a.cm.LanguageID,
                                  SupportEpa = a.cp.SupportEpa == true,
                                  accountNumber = a.cp.Account,
                                  iDtmfCode = a.cp.iDtmfCode.ToString(),
                                  SerialNumberCustomer = a.cp.SerialNumberCustomer,
                                  SerialNumber = a.cp.SerialNumber,
                                  SimNum = a.cp.SimNum,
                                  SupportDeviceSync = a.cp.SupportDeviceSync,
                                  HasPets = a.cp.HasPets,
                              })
                          .Union(ctx.CmsUserTbl.Where(e =>
                                                                                        ((userFilter.UserId != null && userFilter.UserId != 0 && e.CmsUserId == userFilter.UserId) || (userFilter.UserId == null || userFilter.UserId == 0)) &&
                                                                                        ((!string.IsNullOrEmpty(userFilter.IdentificationNumber) && e.GeneralId == userFilter.IdentificationNumber.Trim()) || string.IsNullOrEmpty(userFilter.IdentificationNumber)) &&
                                                                                        ((!string.IsNullOrEmpty(userFilter.Email) && e.Email.Trim().ToLower() == userFilter.Email) || string.IsNullOrEmpty(userFilter.Email)) &&
                                                                                        ((!string.IsNullOrEmpty(userFilter.UserName) && e.CmsUserName == userFilter.UserName) || string.IsNullOrEmpty(userFilter.UserName)) &&
                                                                                        e.VendorId == userFilter.Vendor &&
                                                                                        e.bDisable == false &&
                                                                                       (e.SecurityLevelId == 2 || e.SecurityLevelId == 1)
                                                                                        && !(string.IsNullOrEmpty(userFilter.IdentificationNumber) &&
                                                                                          string.IsNullOrEmpty(userFilter.Email) &&
                                                                                          (userFilter.UserId == null || userFilter.UserId == 0) &&
                                                                                          string.IsNullOrEmpty(userFilter.UserName))
                              )
                          .AsEnumerable().Select(cm => new UnionUsers
                          {
                              VendorId = cm.VendorId,
                              CmsUserId = cm.CmsUserId,
                              CmsUserName = cm.CmsUserName,
                              GeneralId = cm.GeneralId,
                              UserType = GetAdlUserRolesEnum(cm.SecurityLevelId).ToString(),
                              CareGiver = CareGiverType.None,
                              FirstName = cm.FirstName,
                              LastName = cm.LastName,
                              Gender = cm.Gender == false ? GenderType.Female : GenderType.Male,
                              BirthDate = cm.BirthDate,
                              Email = cm.Email,
                              HomeAddress = cm.HomeAddress,
                              PhoneAtHome = cm.PhoneAtHome,
                              MobileNum = cm.MobileNum,
                              LanguageID = cm.LanguageID,
                              SupportEpa = false,
                              accountNumber = String.Empty,
                              iDtmfCode = String.Empty,
                              SerialNumberCustomer = String.Empty,
                              SerialNumber = String.Empty,
                              SimNum = String.Empty,
                              SupportDeviceSync = false,
                              HasPets = false,
                          })).OrderBy(x => x.CmsUserId);


            // ToList runs the whole query and sort. With no matches it returns an empty list, not
            // null.
            return CareGivers.ToList();
        }
    }
}
