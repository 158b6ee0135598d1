/*
 * Converts between stored CMS user records and role-specific ADL user objects. Single-user lookups
 * wrap the id in a one-element list and go through the list-based GetCmsUsers, either on the
 * caller's context or on a short-lived one. Reading maps the record's security level to a role and
 * fills an object resolved from the IoC container for that role. Writing starts from the existing
 * record when one matches the user id, otherwise from a new one, and copies in the properties for
 * each role interface the object implements.
 */
using System.Collections.Generic;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using System.Linq;
using ElraRa.DataAccess.ADLHelpers;

namespace ElraRa.DataAccess.ADLApiDA
{
    public partial class AdlUserDataAccess : BaseDataAccess, IADLUserDataAccess 
    {
        /// <summary>
        /// Gets the user with Id userId from dbContext
        /// </summary>
        /// <param name="userId">The Id of the user</param>
        /// <param name="ctx">dbContext containing the user.</param>
        /// <returns></returns>
        private IBaseAdlUser GetUser(int userId, HC_DBEntities ctx)
        {
            // Returns null both when no record matches and when the record's security level maps
            // to no handled role.
            ExtendedCmsUser cmsUser = GetCmsUser(userId, ctx);
            if (cmsUser != null)
            {
                return CreateAdlUserFromCmsUser(cmsUser);
            }
            return null;
        }

        public IBaseAdlUser GetResidentByDeviceId(int installationDeviceId)
        {
            using (var ctx = new HC_DBEntities())
            {
                var inst = ctx.InstallationTbl;
                var cpUsrTbl = ctx.CpUsrTbl;

                // Finds the user linked to the installation through the shared iCpId;
                // FirstOrDefault keeps only the first match if several users share it.
                var cpUsr = (from i in inst
                            join cpu in cpUsrTbl on i.iCpId equals cpu.iCpId
                            where i.iInstallationId == installationDeviceId
                            select cpu).FirstOrDefault();
                if (cpUsr != null)
                {
                    // The lookup by id is made while ctx is still open but does not receive it.
                    return GetUser(cpUsr.iUsrId);
                }
            }
            return null;
        }


        /// <summary>
        /// Gets the cmsUser associated with userId from dbContext. Returns null if such user doesn't exist.
        /// </summary>
        /// <param name="userId">The userId of cmsUser</param>
        /// <param name="ctx">dbContext containing the user. If not provided, new dbContext is created.</param>
        /// <returns></returns>
        private ExtendedCmsUser GetCmsUser(int userId, HC_DBEntities ctx)
        {
            var userIds = new List<int>() { userId };
            // A null ctx falls through to the overload that opens and disposes its own context.
            if (ctx != null)
            {
                return GetCmsUsers(userIds, ctx).FirstOrDefault();
            }
            return GetCmsUsers(userIds).FirstOrDefault();
        }

        /// <summary>
        /// Gets the cmsUsers with Ids contained in userIds.
        /// </summary>
        /// <param name="userIds">The list of userIds</param>
        /// <returns></returns>
        private List<ExtendedCmsUser> GetCmsUsers(List<int> userIds)
        {
            // The context is disposed once the list is returned.
            using (HC_DBEntities ctx = new HC_DBEntities())
            {
                return GetCmsUsers(userIds, ctx);
            }
        }

        private IBaseAdlUser CreateAdlUserFromCmsUser(ExtendedCmsUser cmsUser)
        {
            if (cmsUser == null)
            {
                return null;
            }
            // Any security level id not among the three cases below makes this method return null.
            var userRole = GetUserRole(cmsUser.CmsUser.SecurityLevelId);

            switch (userRole)
            {
                case AdlUserRolesEnum.Administrator:
                    var admin = IocManager.Instance.Resolve<IAdministratorAdlUser>();
                    admin.SetAdlUserProperties(cmsUser);
                    return admin;

                case AdlUserRolesEnum.Careprovider:
                    var caregiver = IocManager.Instance.Resolve<ICareGiverAdlUser>();
                    caregiver.SetAdlUserProperties(cmsUser);
                    return caregiver;

                case AdlUserRolesEnum.Resident:
                    var resident = IocManager.Instance.Resolve<IResidentAdlUser>();
                    resident.SetAdlUserProperties(cmsUser);
                    return resident;
            }
            return null;
        }

        private ExtendedCmsUser CreateCmsUserFromAdlUser(IBaseAdlUser adlUser, HC_DBEntities ctx)
        {
            if (adlUser == null)
            {
                return null;
            }

            // Reading with the caller's ctx lets the returned record belong to the context the
            // caller will save.
            ExtendedCmsUser existingUser = GetCmsUser(adlUser.UserId, ctx);
            ExtendedCmsUser cmsUser = existingUser ?? new ExtendedCmsUser() { CmsUser = new CmsUserTbl() };

            var admin = adlUser as IAdministratorAdlUser;
            var careGiver = adlUser as ICareGiverAdlUser;
            var resident = adlUser as IResidentAdlUser;
            // The checks are not exclusive: an object implementing several role interfaces gets
            // each applied in the order administrator, resident, caregiver, so a later call can
            // overwrite fields set by an earlier one.
            if (admin != null)
            {
                cmsUser.SetCmsUserProperties(admin, existingUser == null);
            }
            if (resident != null)
            {
                cmsUser.SetCmsUserProperties(resident, existingUser == null);
            }
            if (careGiver != null)
            {
                cmsUser.SetCmsUserProperties(careGiver, existingUser == null);
            }
            // New records start enabled; existing records keep their current bDisable value.
            if (existingUser == null)
            {
                cmsUser.CmsUser.bDisable = false;
            }
            return cmsUser;
        }

        private AdlUserRolesEnum GetUserRole(int? securityLevelId)
        {
            // The id is cast straight to the enum with no range check; a null id counts as
            // Resident.
            if (securityLevelId.HasValue)
            {
                return (AdlUserRolesEnum)securityLevelId.Value;
            }
            return AdlUserRolesEnum.Resident;
        }
    }
}
