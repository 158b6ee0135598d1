/*
 * Runs back-office queries through stored procedures on the inherited, lazily created connector.
 * It maps the rows or scalars they return to panel id lists, detailed panel lists, authorization
 * results and a panel registration state. Each method makes one call and reads its result at once,
 * so the methods share no state beyond the connector and need no call order. The CMS admin check
 * differs: it compares against two application settings and does not touch the database.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using ElraRa.Infrastructure;
using ElraRa.Infrastructure.Backoffice;
using ElraRa.Infrastructure.Entites;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.Enums;

namespace ElraRa.DataAccess
{
    public class BackOfficeDataAccess : BaseDatabaseObject, IBackofficeDataManager
    {
        /// <summary>
        /// Returns the PanelId of every row, but returns null rather than an empty list when no
        /// rows come back, so callers must check for null here, unlike with GetPanelsBySearch.
        /// </summary>
        public IList<int> GetValidatedPanels(string email, string password, BackOfficeSecurityCheck backOfficeSecurityCheck)
        {
            DataTable allPanelsRows = DatabaseConnector.ExecuteDataTable("uspBackOffice_GetValidatedPanels", new object[] { email, password, backOfficeSecurityCheck });

            if (allPanelsRows.Rows.Count != 0)
            {
                // Each PanelId is unboxed straight to int, so every row must hold a non-null int
                // in that column.
                return allPanelsRows.Rows.Cast<DataRow>().Select<DataRow, int>(dataRow => (int)dataRow["PanelId"]).ToList();
            }
            else
            {
                return null;
            }


        }
        public IList<int> GetPanelsBySearch(string email, string password, BackOfficeSecurityCheck backOfficeSecurityCheck, string searchPanel)
        {
            DataTable allPanelsRows = DatabaseConnector.ExecuteDataTable("uspBackOffice_GetValidatedPanelById", new object[] { email, password, backOfficeSecurityCheck, searchPanel });

            if (allPanelsRows.Rows.Count != 0)
            {
                return allPanelsRows.Rows.Cast<DataRow>().Select<DataRow, int>(dataRow => (int)dataRow["PanelId"]).ToList();
            }
            else
            {
                return new List<int>();
            }
        }

        /// <summary>
        /// Matches only when both arguments equal the configured settings exactly, using
        /// case-sensitive string equality; a missing setting reads as null and can then match only
        /// a null argument.
        /// </summary>
        public bool IsCmsAdmin(string backofficeEmail, string backofficePassword)
        {
            return backofficeEmail == ConfigurationManager.AppSettings["CmsOperatorUser"] && backofficePassword == ConfigurationManager.AppSettings["CmsOperatorPassword"];
        }


        public ValidationType AuthenticateBackofficeOperator(string userName, string password, int? panelId = null)
        {
            // The scalar is unboxed to bool, so the procedure must return a bool: false maps to
            // NotAuthorized and true to Valid.
            if (!(bool)DatabaseConnector.ExecuteScalar("uspAuthenticateBackOfficeOperatorWithSelect", userName, password, panelId))
            {
                return ValidationType.NotAuthorized;
            }
            return ValidationType.Valid;
        }

        public bool IsUserAllowedToViewPanelInfo(string userName, string password, BackOfficeSecurityCheck securityCheck, int panelId)
        {
            return (bool)DatabaseConnector.ExecuteScalar("uspIsUserAllowedToViewPanelInfo", userName, password, securityCheck, panelId);
        }


        public IList<PanelInfoExtended> GetAllPanels(int? groupId = null, DateTime? startDate = null, DateTime? endDate = null)
        {
            IList<PanelInfoExtended> allPanels = new List<PanelInfoExtended>();

            // The optional filters reach the procedure as given, nulls included, and each returned
            // row becomes one PanelInfoExtended in row order.
            DataTable allPanelsRows = DatabaseConnector.ExecuteDataTable("uspGetAllPanelsInfoDetailed", new object[] { groupId, startDate, endDate });

            foreach (DataRow panelInfobRow in allPanelsRows.Rows)
            {
                allPanels.Add(PanelInfoExtended.GetElraRaPanelInfoDetailedFromDataRow(panelInfobRow));
            }

            return allPanels;
        }

        public PanelRegistrationState GetPanelRegistrationState(string serial, int maxIntervalSeconds)
        {
            PanelRegistrationState panelRegistrationState = new PanelRegistrationState();
            using (DataTable dtPanelsIsPanelExistAndRegisterdUsers = DatabaseConnector.ExecuteDataTable("uspPanelsIsPanelExistAndRegisterdUsers", serial, maxIntervalSeconds))
            {
                // Only the first row is read; an empty table is handled the same way as a row
                // whose PanelExists is 0.
                DataRow drPanelsIsPanelExistAndRegisterdUsers = dtPanelsIsPanelExistAndRegisterdUsers.Rows.Count > 0 ? dtPanelsIsPanelExistAndRegisterdUsers.Rows[0] : null;

                // For an unknown panel only PanelExists and PanelConnected are set to 0, and the
                // other properties keep the values a new PanelRegistrationState has.
                if (drPanelsIsPanelExistAndRegisterdUsers == null || (int)drPanelsIsPanelExistAndRegisterdUsers["PanelExists"] == 0)
                {
                    panelRegistrationState.PanelExists = 0;
                    panelRegistrationState.PanelConnected = 0;
                    return panelRegistrationState;
                }
                else
                {
                    panelRegistrationState.PanelExists = 1;
                    panelRegistrationState.UsersCount = (int)drPanelsIsPanelExistAndRegisterdUsers["UserCount"];
                    // The bit columns become 0/1 ints; for example, PanelConnected true and
                    // IsSuspended false give PanelConnected 1 and IsSuspended 0.
                    panelRegistrationState.PanelConnected = (bool)drPanelsIsPanelExistAndRegisterdUsers["PanelConnected"] == true ? 1 : 0;
                    panelRegistrationState.IsSuspended = (bool)drPanelsIsPanelExistAndRegisterdUsers["IsSuspended"] == true ? 1 : 0;
                    panelRegistrationState.PanelId = (int)drPanelsIsPanelExistAndRegisterdUsers["PanelId"];
                    // A null RegistrationDate leaves PanelRegistrationDate unset; otherwise the
                    // value's ToString text is stored.
                    if (drPanelsIsPanelExistAndRegisterdUsers["RegistrationDate"] != DBNull.Value)
                    {
                        panelRegistrationState.PanelRegistrationDate = drPanelsIsPanelExistAndRegisterdUsers["RegistrationDate"].ToString();
                    }
                }
                return panelRegistrationState;
            }
        }
    }
}
