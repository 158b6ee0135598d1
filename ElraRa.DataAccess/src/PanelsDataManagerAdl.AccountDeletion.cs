/*
 * Deletes a CSR-level resident account by copying its rows into an archive database and removing
 * them from the main database. DeleteAccount checks the resident's vendor and security level,
 * notifies every registered IDeleteAccountUpdater, then works through panel, account-user,
 * account, history, state and service-package data, passing "DEL" to UpdateCpTbl and moving the
 * user to the archive. RemoveFromTordanixDb repeats the copy-then-remove pattern for panel info,
 * messages and endpoints in its own pair of contexts, keyed by the account parsed as an integer.
 * In both methods the archive context is saved before the main context.
 */
#pragma warning disable CS1587 // XML comment is not placed on a valid language element
using System;
using System.Collections.Generic;
using System.Linq;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.DataAccess.Archive;
using Microsoft.EntityFrameworkCore;
using ElraRa.DataAccess.ADLHelpers;
using LORRITOR.Bumblebee.Events;
using LORRITOR.Bumblebee.Common;
using LORRITOR.Zeus.Core.Model;
using LORRITOR.Zeus.Core.Model.Enum;
using System.Text.Json;

using ElraRa.Infrastructure.Interfaces.Panel;
using System.Runtime;
using System.Data;
using ElraRa.Infrastructure.AOP;


using System.Net.Http;
using System.Net.Http.Json;
using System.Linq.Expressions;

namespace ElraRa.DataAccess
{
	public partial class PanelsDataManagerAdl : BaseDataAccess, IPanelsDataManagerAdl
	{
		public ResponseCode DeleteAccount(string account, int vendor)
		{
			using (var ctx = new ADLDbModel.HC_DBEntities())
			{
				using (var archiveCtx = new ArchiveHC_DBEntities())
				{
					// A null result returns NotFoundError from inside both using blocks, so
					// neither context is saved.
					var residents = CmsUserExtender.GetResident(ctx, account);

                    if(residents != null)
                    {
					    // A failed check returns before any handler is notified or any row is
					    // touched.
					    var validateResult = ValidateDeletedAccount(vendor, residents);
					    if (validateResult != ResponseCode.Success)
					    {
						    return validateResult;
					    }

					    IADLUserDataAccess adlUserAccess = IocManager.Instance.Resolve<IADLUserDataAccess>();

					    // Handlers get only the account string and run before any archiving step.
					    NotifyBeforeAccountDeleted(account);

					    var cpRow = ctx.CpTbl.FirstOrDefault(x => x.Account == account);
					    if (cpRow != null)
					    {
						    CopyCpTblToArchive(cpRow, ctx, archiveCtx);
					    }

					    // on panel this is not installed, pure csr record deletion
					    var accountUsersRow = cpRow != null ? ctx.AccountUsers.FirstOrDefault(o => o.PanelId == cpRow.CpId) : null;
					    if (accountUsersRow != null)
					    {
						    // This helper calls ctx.SaveChanges itself, so it commits every change
						    // ctx tracks at this point. A later exception leaves those changes in
						    // place while archiveCtx stays unsaved.
						    RemoveFromAccountUsersTable(accountUsersRow, ctx);
					    }

					    UpdateCpTbl(account, ctx, "DEL");

					    // The archive move goes through a separately resolved data access that is
					    // not given ctx or archiveCtx.
					    adlUserAccess.MoveUserToArchive(residents.CmsUser.CmsUserId);

					    var accountsRow = ctx.Accounts.FirstOrDefault(x => x.AccountNumber == account);
					    if (accountsRow != null)
					    {
						    RemoveFromAccountsTb(accountsRow, ctx, archiveCtx);
					    }

					    // Every history row of the account is archived and removed.
					    foreach (var accountHistoryRow in ctx.AccountHistory.Where(x => x.AccountNumber == account).ToList())
					    {
						    RemoveFromAccountHistoryTb(accountHistoryRow, ctx, archiveCtx);
					    }

					    // The null check keeps the filter from dereferencing a missing Account
					    // navigation.
					    foreach (var accountStatesRow in ctx.AccountStates.Where(x => x.Account != null && x.Account.AccountNumber == account).ToList())
					    {
						    RemoveFromAccountStatesTb(accountStatesRow, ctx, archiveCtx);
					    }

					    RemoveFromAccountStatesHistoryTb(account, ctx, archiveCtx);

					    RemoveFromServicePackageSettingsTb(account, ctx, archiveCtx);

					    // This opens and saves its own contexts, so its changes are committed
					    // before the outer saves below.
					    RemoveFromTordanixDb(account);
                    }
                    else
                    {
                        return ResponseCode.NotFoundError;
                    }

					// The archive copies are saved before the main deletions. If this save throws,
					// ctx is never saved, apart from anything committed earlier by the
					// account-users helper or the panel data step.
					archiveCtx.SaveChanges();
				}
				ctx.SaveChanges();
			}
			return ResponseCode.Success;
		}

        private void NotifyBeforeAccountDeleted(string account)
        {
            foreach (var handler in IocManager.Instance.ResolveAll<IDeleteAccountUpdater>())
            {
                handler.Update(account);
            }
        }

        private void RemoveFromAccountUsersTable(AccountUsers accountUsersRow, HC_DBEntities ctx)
        {
            ctx.AccountUsers.Remove(accountUsersRow);
            ctx.SaveChanges();
        }


        /// <summary>
        /// Checks run in order: a missing CmsUser gives NotFoundError, then a vendor mismatch, then
        /// the level check. For example, requesting vendor 3 against a user with VendorId 5 yields
        /// PermissionDenied even for a non-CSR user. A non-CSR user on the right vendor is reported
        /// as not found rather than denied.
        /// </summary>
        private ResponseCode ValidateDeletedAccount(int vendor, ExtendedCmsUser residents)
        {
            if (residents.CmsUser != null)
            {
                if (residents.CmsUser.VendorId != vendor)
                {
                    return ResponseCode.PermissionDenied;
                }

                if (residents.CmsUser.SecurityLevelId != (int)SecurityLevel.CSR)
                {
                    // if it is not Csr Level user throw Record not exist error
                    return ResponseCode.NotFoundError;
                }
            }
            else
            {
                return ResponseCode.NotFoundError;
            }

            return ResponseCode.Success;
        }

        /// <summary>
        /// Remove the EG data from EG database
        /// </summary>
        /// <param name="account">Panel ID i.e. account id</param>
        private void RemoveFromTordanixDb(string account)
        {
            int iAccount = 0;
            // A non-numeric account such as "A12" skips the whole step without error, while "0042"
            // parses to 42 and matches panel 42.
            if (Int32.TryParse(account, out iAccount))
            {
                using (var egctx = new ADLDbModel.HC_DBEntities())
                {
                    using (var archiveCtx = new ArchiveHC_DBEntities())
                    {
                        var panelInfoEGRow = egctx.Panel_Info.FirstOrDefault(x => x.Panel_ID == iAccount);
                        if (panelInfoEGRow != null)
                        {
                            RemoveFromFenvezaPanelInfo(panelInfoEGRow, egctx, archiveCtx);
                        }

                        var panelMessagesList = egctx.PanelMessages.Where(x => x.Panel_ID == iAccount).ToList();
                        // With no matching messages the helper is skipped.
                        if(panelMessagesList.Count > 0)
                        {
                            RemoveFromFenvezaPanelMessages(panelMessagesList, egctx, archiveCtx);
                        }

                        var panelsEndPointList = egctx.PanelsEndPoint.Where(x => x.PanelId == iAccount).ToList();

                        if(panelsEndPointList.Count > 0)
                        {
                            RemoveFromFenvezaPanelsEndPoint(panelsEndPointList, egctx, archiveCtx);
                        }

                        // As in DeleteAccount, archive rows are saved first and the panel
                        // deletions second.
                        archiveCtx.SaveChanges();
                    }
                    egctx.SaveChanges();
                }
            }
        }

        private void RemoveFromFenvezaPanelsEndPoint(List<ADLDbModel.PanelsEndPoint> panelsEndPointList, HC_DBEntities ctx, ArchiveHC_DBEntities archiveCtx)
        {
            foreach(var panelEndPoint in panelsEndPointList)
            {
                // Only the panel id, endpoint and communication type are carried into the archive
                // row.
                var archivedPanelsEndPoint = new ElraRa.DataAccess.Archive.PanelsEndPointArchive
                {
                    PanelId = panelEndPoint.PanelId,
                    PanelEndPoint = panelEndPoint.PanelEndPoint,
                    CommunicationType = panelEndPoint.CommunicationType
                };

                archiveCtx.PanelsEndPointArchive.Add(archivedPanelsEndPoint);
                ctx.PanelsEndPoint.Remove(panelEndPoint);
            }
        }

        private void RemoveFromFenvezaPanelMessages(List<ADLDbModel.PanelMessages> panelMessagesList, HC_DBEntities ctx, ArchiveHC_DBEntities archiveCtx)
        {
            foreach(var panelMessages in panelMessagesList)
            {
                // Every listed column is copied as is, including Message_Id.
                var archivedPanelMessagesRow = new ElraRa.DataAccess.Archive.PanelMessagesArchive();
                archivedPanelMessagesRow.Message_Id = panelMessages.Message_Id;
                archivedPanelMessagesRow.Message_IdMod = panelMessages.Message_IdMod;
                archivedPanelMessagesRow.Panel_ID = panelMessages.Panel_ID;
                archivedPanelMessagesRow.UpdateTime = panelMessages.UpdateTime;
                archivedPanelMessagesRow.EventMessage = panelMessages.EventMessage;
                archivedPanelMessagesRow.DeviceType_Id = panelMessages.DeviceType_Id;
                archivedPanelMessagesRow.User_Id = panelMessages.User_Id;
                archivedPanelMessagesRow.MessageCode = panelMessages.MessageCode;
                archivedPanelMessagesRow.CreateDate = panelMessages.CreateDate;
                archivedPanelMessagesRow.CommandMessage = panelMessages.CommandMessage;

                archiveCtx.PanelMessagesArchive.Add(archivedPanelMessagesRow);
                // Remove only marks the row. The delete and the archive insert happen when the
                // caller saves its contexts.
                ctx.PanelMessages.Remove(panelMessages);
            }
        }
    }
}
