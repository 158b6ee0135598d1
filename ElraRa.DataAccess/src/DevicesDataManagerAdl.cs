/*
 * Reads and updates the mobile application records that link a user, a phone number and a paired
 * installation, and resolves account numbers from them. Each method creates and disposes its own
 * HC_DBEntities context, so no query state is shared between calls and the injected dependencies
 * are only stored here. Account numbers are reached by walking navigation properties: a
 * MobileApplicationDevice leads to its MobileApplication and InstallationTbl, and from there to
 * CpTbl.Account. Every lookup except UpdateMobileApplicationDetails catches any exception and
 * returns a fallback: an empty string, false or null.
 */
using System;
using LORRITOR.Zeus.Core.Model;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Notification;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Vendors;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.ServicePackages;
using ElraRa.DataAccess.ADLDbModel;
using System.Linq;
using ElraRa.Infrastructure.Logging.Entites;
using ElraRa.Infrastructure.Utilities.PhoneNumber;
using Microsoft.EntityFrameworkCore;
using ElraRa.Infrastructure.Utilities;

namespace ElraRa.DataAccess
{
    public partial class DevicesDataManagerAdl : BaseDataAccess, IDevicesDataManagerAdl
    {
        private readonly IADLUserDataAccess _adlUserDataAccess;
        private readonly IVendorsDal _vendorsDal;
        private readonly IDateTimeProvider _dateTimeProvider;
        private readonly IServicePackageDataAccess _servicePackageDataAccess;
        /// <summary>
        /// Created once per instance and tagged with this class's type and the Core logical unit.
        /// </summary>
        private readonly Logger _logger = new Logger(typeof(DevicesDataManagerAdl), ElraRaLogicalUnit.Core);

        public DevicesDataManagerAdl(IADLUserDataAccess adlUserDataAccess, IVendorsDal vendorsDal, IDateTimeProvider dateTimeProvider,
            IServicePackageDataAccess servicePackageDataAccess)
        {
            _adlUserDataAccess = adlUserDataAccess;
            _vendorsDal = vendorsDal;
            _dateTimeProvider = dateTimeProvider;
            _servicePackageDataAccess = servicePackageDataAccess;
        }

        public void UpdateMobileApplicationDetails(MobilePhoneNumberDto mobilePhoneNumber, IBaseAdlUser user)
        {
            // A null number leaves the record untouched and skips the in-use check.
            if (mobilePhoneNumber is null) 
                return;
            
            using var adlDbContext = new HC_DBEntities();
            // This check runs before the record is loaded. If it throws, the method stops and
            // nothing is saved. It is given the caller's user id so that the user's own existing
            // number can be told apart from another user's.
            CheckMobilePhoneNumberAlreadyInUseByAnotherUser(mobilePhoneNumber, user.UserId);
            
            // The search goes through MobileApplicationDevices, not MobileApplications. A user
            // whose application has no device row is therefore skipped by the early return below.
            var mobileApplicationDevice = adlDbContext.MobileApplicationDevices.FirstOrDefault(o => o.MobileApplication.UserId == user.UserId);

            if (mobileApplicationDevice == null) 
                return;
            
            // The number is stored in E.164 form, which is also the form
            // GetAccountNumberByMobilePhone and GetPairedDeviceIdentifierByMobilePhoneNumber
            // compare against.
            mobileApplicationDevice.MobileApplication.PhoneNumber = mobilePhoneNumber.E164FormatNumber;
            mobileApplicationDevice.MobileApplication.UpdatedUtc = DateTimeService.Get(DateTimeProviderTypeEnum.UtcNow).Value;
            adlDbContext.SaveChanges();
        }

        public string GetMobileApplicationIdForUserId(int userId)
        {
            try
            {
                using var adlDbContext = new HC_DBEntities();
                var mobileInstallation = adlDbContext.MobileApplications.FirstOrDefault(mobile => mobile.UserId == userId);
                // If the user has no application row, an empty string is returned rather than
                // null.
                return mobileInstallation == null? string.Empty : mobileInstallation.DeviceIdentifier;
            }
            catch (Exception ex)
            { }

            return string.Empty;
        }
        public string GetAccountNumberByDevice(int pairedDeviceId)
        {
           
            try
            {
                using var adlDbContext = new HC_DBEntities();
                var device = adlDbContext.InstallationTbl.FirstOrDefault(device => device.iInstallationId == pairedDeviceId);
                // If the installation is missing, an empty string is returned. Otherwise the
                // account is read through the CpTbl navigation on the loaded entity.
                return device == null ? string.Empty : device.CpTbl.Account;
            }
            catch (Exception ex)
            { }

            return string.Empty;
        }



        public string GetAccountNumberByMobilePhone(MobilePhoneNumberDto mobilePhone)
        {
            try
            {
                using var adlDbContext = new HC_DBEntities();
                var mobileInstallation = adlDbContext.MobileApplications.FirstOrDefault(o =>  o.PhoneNumber == mobilePhone.E164FormatNumber);
                
                // Each link in the chain from application to CMS user to CP user to CP table is
                // checked for null. A missing link at any point gives an empty string.
                if (mobileInstallation?.CmsUserTbl != null)
                {
                    // Only the first CP user of the CMS user is consulted, so with several CP
                    // users the account depends on which row comes back first.
                    var cpUserTbl = mobileInstallation.CmsUserTbl.CpUsrTbl.FirstOrDefault();
                    if (cpUserTbl?.CpTbl != null)
                    {
                        return cpUserTbl.CpTbl.Account;
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            { }

            return string.Empty;
        }

        public MobilePhoneNumberDto? GetMobilePhoneNumber(int userId)
        {
            try
            {
                using var adlDbContext = new HC_DBEntities();
                // As in UpdateMobileApplicationDetails, only applications that have a device row
                // are found.
                var mobileInstallation = adlDbContext.MobileApplicationDevices.Where(mobileDevices => mobileDevices.MobileApplication.UserId == userId).Select(mobileDevices => mobileDevices.MobileApplication).FirstOrDefault();
                if (mobileInstallation != null)
                {
                    var phoneNumber = PhoneValidation.CreateMobilePhoneNumberDtoFromString(mobileInstallation.PhoneNumber);
                    // The stored string replaces whatever E.164 value the parser produced, so
                    // callers get back exactly what was saved.
                    phoneNumber.E164FormatNumber = mobileInstallation.PhoneNumber;
                    return phoneNumber;
                }
            }
            catch (Exception ex)
            { }

            return null;
        }

        public bool IsCallSidExist(string parentCallSid)
        {

            try
            {
                using var adlDbContext = new HC_DBEntities();
                // This returns true as soon as any application row holds the given call SID.
                return adlDbContext.MobileApplications.Where(mobile => mobile.CallSid.Equals(parentCallSid)).FirstOrDefault() != null;
               
            }
            catch (Exception ex)
            { }

            return false;
        }

        public string GetPairedDeviceIdentifierByMobilePhoneNumber(MobilePhoneNumberDto mobilePhoneNumber, string account)
        {
            try
            {
                using var adlDbContext = new HC_DBEntities();
                // Both the phone number and the account must match. The null guards exclude device
                // rows that have no installation or CP record.
                var mobileInstallation = adlDbContext.MobileApplicationDevices.FirstOrDefault(o => o.MobileApplication.PhoneNumber == mobilePhoneNumber.E164FormatNumber 
                                                                                                   && o.InstallationTbl != null
                                                                                                   && o.InstallationTbl.CpTbl != null
                                                                                                   && o.InstallationTbl.CpTbl.Account == account);
                if (mobileInstallation != null)
                {
                    return mobileInstallation.InstallationTbl.RowId;
                }
            }
            catch (Exception ex)
            { }

            // When nothing matches or an exception occurs, this method returns null, whereas the
            // account lookups return an empty string.
            return null;
        }
    }
}
