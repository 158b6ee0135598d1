/*
 * Reads and writes panel records through stored procedures, each public method mapping one
 * operation onto one or a few DatabaseConnector calls and turning the returned rows, scalars or
 * readers into entity objects, arrays or plain values. The only state shared between calls is the
 * idle interval and the procedure-choice flag, which the constructor reads from configuration
 * once; the interval is then passed to both the liveness check and the existence check. Lookups
 * that take a single record use the first row and return null (or zero) when there is none.
 * Exceptions from most calls are logged and rethrown, while IsPanelAlive, ErasePanelData,
 * RemoveUnavailablePushToken and one SQL error severity in AddNewPanel log the error and return
 * normally. No call order is required after construction.
 */
using System;
using System.Collections.Generic;
using LORRITOR.Bumblebee.Common.Converters;
using LORRITOR.Bumblebee.Common.Types;
using ElraRa.Infrastructure.Configuration;
using ElraRa.Infrastructure.Entites;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.Panels;
using System.Data.SqlClient;
using System.Linq;
using ElraRa.Infrastructure.ServicePackages;
using System.Data;

namespace ElraRa.DataAccess
{
    /// <summary>
    /// Implements IPanelsDataManager on top of BaseDatabaseObject; apart from the two values fixed
    /// in the constructor, the instance keeps no state between calls, so each method depends only
    /// on its arguments and the database.
    /// </summary>
    public class PanelsDatabaseObject : BaseDatabaseObject, IPanelsDataManager
    {
        /// <summary>
        /// Reader column names used by GetPanelIdList and GetPanelBlackList, which index the reader
        /// by name rather than by position.
        /// </summary>
        private const string PanelId = "Panel_ID";
        private const string PanelBlackListUpdateTime = "Update_Time";

        /// <summary>
        /// Idle threshold in seconds, passed as an argument to the liveness procedures and to the
        /// existence procedure; how it is compared with the last connection time is decided in SQL.
        /// </summary>
        private readonly int _maxPanelIdleIntervalSeconds;

        /// <summary>
        /// Selects which of the two liveness procedures IsPanelAlive runs; it stays false unless
        /// the setting is present and read without error.
        /// </summary>
        private readonly bool _getPanelIdleIntervalSecondsFromDataBase;

        /// <summary>
        /// 10 * 60 = 600 seconds, used when the setting is absent or reading configuration throws.
        /// </summary>
        private const int DefualtMaxPanelIdleIntervalSeconds = 10 * 60; //In Seconds => 10 Minutes
        /// <summary>
        /// If either GetSettingByKey call throws, the catch resets the interval to 600 even when
        /// the first read had succeeded, and the flag keeps its default of false.
        /// </summary>
        public PanelsDatabaseObject()
        {
            try
            {
                _maxPanelIdleIntervalSeconds = Config.GetSettingByKey("maxPanelIdleIntervalSeconds", DefualtMaxPanelIdleIntervalSeconds);
                _getPanelIdleIntervalSecondsFromDataBase = Config.GetSettingByKey("GetPanelIdleIntervalSecondsFromDataBase", false);
            }
            catch (Exception)
            {
                _maxPanelIdleIntervalSeconds = DefualtMaxPanelIdleIntervalSeconds;
            }
            finally
            {
                // Runs on both paths, so the log always shows the interval actually in effect.
                _logger.Debug(nameof(PanelsDatabaseObject), $"_maxPanelIdleIntervalSeconds = {_maxPanelIdleIntervalSeconds}");
            }
        }

        /// <summary>
        /// Returns true only when the procedure reports the panel as connected; any exception is
        /// logged and false is returned, so a database failure looks the same to callers as a
        /// disconnected panel.
        /// </summary>
        public bool IsPanelAlive(int panelId)
        {
            var isConnected = false;
            _logger.DebugMethodEntrance("IsPanelAlive", panelId, _maxPanelIdleIntervalSeconds, isConnected);
            try
            {
                // Both procedures take the same arguments (panel id, idle interval, initial flag),
                // so only the name changes with the setting.
                var uspName = _getPanelIdleIntervalSecondsFromDataBase ? "uspGetPanelLastConnectTimeWithGroupSettings" : "uspGetPanelLastConnectTime";
                // The current false value is passed as the last argument and the result named
                // isConnected is unboxed to bool; a null result would throw here and end up in the
                // catch below, giving false.
                isConnected = (bool)DatabaseConnector.ExecuteNonQuery<bool>(uspName, "isConnected", panelId, _maxPanelIdleIntervalSeconds, isConnected);
            }
            catch (Exception exception)
            {
                // Logged and swallowed; the finally still logs the exit with rc = False.
                _logger.Error(exception, nameof(IsPanelAlive), panelId, string.Empty);
            }
            finally
            {
                _logger.DebugMethodExit("IsPanelAlive", panelId, null, null, $"rc = {isConnected}");
            }

            return isConnected;
        }

        /// <summary>
        /// Runs the full existence procedure on each call; a caller that needs several flags can
        /// call DoesPanelExistOrRegistered once instead of this and DoesPanelHaveUsers separately.
        /// </summary>
        public bool DoesPanelExist(string panelSerialNumber)
        {
            // Slot [0] is the exists flag; it stays 0 when no panel row was found.
            return DoesPanelExistOrRegistered(panelSerialNumber)[0] > 0;
        }

        /// <summary>
        /// Slot [1] holds the registered user count, which is 0 both for a panel with no users and
        /// for a panel that was not found.
        /// </summary>
        public bool DoesPanelHaveUsers(string panelSerial)
        {
            return DoesPanelExistOrRegistered(panelSerial)[1] > 0;
        }

        /// <summary>
        /// <para>get the number of master users connected to the panel</para>
        /// </summary>
        /// <param name="panelId"></param>
        /// <returns></returns>
        public int GetNumberOfMasterUsersByPanel(int panelId)
        {
            // Reads the count from the first column of the first row; no rows gives 0, while a
            // DBNull in that cell would fail the int cast.
            var dt = DatabaseConnector.ExecuteDataTable("uspPanelsNumberOfMasters", panelId);
            if (dt.Rows.Count == 0)
            {
                return 0;
            }

            return (int)dt.Rows[0][0];
        }

        /// <summary>
        /// Packs the first row into five ints: [0] exists (1/0), [1] UserCount, [2] PanelConnected
        /// (1/0), [3] IsSuspended (1/0), [4] PanelId. For example a row with PanelExists 1,
        /// UserCount 3, PanelConnected true, IsSuspended false and PanelId 42 yields {1, 3, 1, 0,
        /// 42}; a missing row or PanelExists 0 yields {0, 0, 0, 0, 0}.
        /// </summary>
        public int[] DoesPanelExistOrRegistered(string panelSerialNumber)
        {
            var panelInfo = new int[5];
            var result = DatabaseConnector.ExecuteDataTable("uspPanelsIsPanelExistAndRegisterdUsers", panelSerialNumber, _maxPanelIdleIntervalSeconds);
            var firstRow = result.Rows.Count > 0 ? result.Rows[0] : null;
            // The null test comes first so the short-circuit keeps the indexer from being used on
            // a missing row.
            if (firstRow == null || (int)firstRow["PanelExists"] == 0)
            {
                return panelInfo;
            }

            // Set only after the existence check passed, so slot [0] is 1 exactly when the
            // remaining slots were filled from a row.
            panelInfo[0] = 1;
            panelInfo[1] = (int)firstRow["UserCount"];
            panelInfo[2] = (bool)firstRow["PanelConnected"] ? 1 : 0;
            panelInfo[3] = (bool)firstRow["IsSuspended"] ? 1 : 0;
            panelInfo[4] = (int)firstRow["PanelId"];
            return panelInfo;
        }
        /// <summary>
        /// Same procedure and arguments as DoesPanelExistOrRegistered, but returns the raw table so
        /// the caller reads the columns itself instead of the packed int array.
        /// </summary>
        public DataTable PanelRegistrationValidationData(string panelSerialNumber)
        {
            return DatabaseConnector.ExecuteDataTable("uspPanelsIsPanelExistAndRegisterdUsers", panelSerialNumber, _maxPanelIdleIntervalSeconds);
        }

        public PanelInfo GetPanelInfoBySerial(string cpSerial)
        {
            // Only the first row is mapped; null is returned when the serial matches nothing.
            var dt = DatabaseConnector.ExecuteDataTable("uspPanelsGetPanelInfoBySerial", cpSerial);
            if (dt.Rows.Count == 0)
            {
                return null;
            }

            return PanelInfo.GetPanelInfoFromDataRow(dt.Rows[0]);
        }

        /// <summary>
        /// <para>Get the panel information by panel ID</para>
        /// </summary>
        /// <param name="panelId"></param>
        /// <returns></returns>
        public PanelInfo GetPanelInfoById(int panelId)
        {
            // Same pattern as the serial lookup: first row only, null when no row matches the id.
            var dt = DatabaseConnector.ExecuteDataTable("uspGetPanelInfoByPanelId", panelId);
            if (dt.Rows.Count == 0)
            {
                return null;
            }

            return PanelInfo.GetPanelInfoFromDataRow(dt.Rows[0]);
        }

        /// <summary>
        /// Get panel protocol from DB
        /// </summary>
        /// <param name="panelId"></param>
        /// <returns>The protocol type the panel uses</returns>
        public LORRITOR.Bumblebee.Events.ProtocolType GetPanelProtocolCode(int panelId)
        {
            try
            {
                _logger.DebugMethodEntrance("GetPanelProtocolCode", panelId, Guid.Empty, Guid.Empty);
                // The enum value 0 is returned when the procedure yields null or DBNull, after the
                // warning below.
                LORRITOR.Bumblebee.Events.ProtocolType protocolCode = 0;
                var dbProtocolType = DatabaseConnector.ExecuteScalar("uspWS_GetPanelProtocolCode", panelId);

                if (dbProtocolType == null || dbProtocolType == DBNull.Value)
                {
                    _logger.Warn($"GetPanelProtocolCode({panelId})", "There is no value in dbo.Panel_Info for this Panel, the default implementing method might be empty!");
                    return protocolCode;
                }

                // Enum.TryParse accepts a member name or a numeric string; a numeric string
                // succeeds even when no member has that value, and a failed parse leaves
                // protocolCode at 0.
                Enum.TryParse(dbProtocolType.ToString(), out protocolCode);
                return protocolCode;
            }
            finally
            {
                _logger.DebugMethodExit("GetPanelProtocolCode", panelId);
            }
        }

        /// <summary>
        /// Get panel protocol from DB
        /// </summary>
        /// <param name="email"></param>
        /// <returns>The protocol type the panel uses</returns>
        public LORRITOR.Bumblebee.Events.ProtocolType GetPanelProtocolByUserEmail(string email)
        {
            try
            {
                _logger.DebugMethodEntrance("GetPanelProtocolByUserEmail", null, Guid.Empty, Guid.Empty, email);
                // Same result rules as GetPanelProtocolCode (0 for null, DBNull or unparsable),
                // but a missing value is not logged as a warning here.
                LORRITOR.Bumblebee.Events.ProtocolType protocolCode = 0;
                var dbProtocolType = DatabaseConnector.ExecuteScalar("uspGetPanelProtocolByUserEmail", email);

                if (dbProtocolType == null || dbProtocolType == DBNull.Value)
                {
                    return protocolCode;
                }

                Enum.TryParse(dbProtocolType.ToString(), out protocolCode);
                return protocolCode;
            }
            finally
            {
                _logger.DebugMethodExit("GetPanelProtocolByUserEmail", email);
            }
        }

        public IList<int> GetPanelIdList()
        {
            try
            {
                _logger.DebugMethodEntrance("GetPanelIdList", null, Guid.Empty, Guid.Empty);
                // Returns an empty list when the procedure yields no rows; the reader is disposed
                // by the using block before the list is returned.
                IList<int> panelIdList = new List<int>();

                using (var reader = DatabaseConnector.ExecuteReader("uspPANELS_GetPanelIdList"))
                {
                    // Each Panel_ID is unboxed to int, so a DBNull value would throw and end the
                    // read.
                    while (reader.Read())
                        panelIdList.Add((int)reader[PanelId]);
                }

                return panelIdList;
            }
            finally
            {
                _logger.DebugMethodExit("GetPanelIdList");
            }
        }

        public IList<PanelsBlacklist> GetPanelBlackList()
        {
            try
            {
                _logger.DebugMethodEntrance("GetPanelIdList", null, Guid.Empty, Guid.Empty);
                // One PanelsBlacklist per row, built from the Panel_ID and Update_Time columns;
                // the list is empty when there are no rows.
                IList<PanelsBlacklist> panels = new List<PanelsBlacklist>();

                using (var reader = DatabaseConnector.ExecuteReader("uspPANELS_GetPanelBlacklist"))
                {
                    while (reader.Read())
                        panels.Add(new PanelsBlacklist()
                        {
                            PanelId = (int)reader[PanelId],
                            UpdateTime = (DateTime)reader[PanelBlackListUpdateTime],
                        });
                }

                return panels;
            }
            finally
            {
                _logger.DebugMethodExit("GetPanelBlackList");
            }
        }

        /// <summary>
        /// <para>Get all the connected panels for user including 
        /// default panel property and time zone id</para>
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        public IList<UserPanelInfo> GetPanelInfoByUserEmail(string email)
        {
            // Returns null rather than an empty list when the user has no panels, so callers must
            // check for null before enumerating.
            var dt = DatabaseConnector.ExecuteDataTable("uspGetPanelInfoBUserEmail", email);

            if (dt.Rows.Count == 0)
            {
                return null;
            }

            // Every row is mapped, in the order the procedure returns them.
            return dt.Rows.Cast<DataRow>().Select(row => UserPanelInfo.GetUserPanelInfoFromDataRow(row)).ToList();
        }


        public bool CheckPanelConnection(UserData userData)
        {
            // Same result as IsPanelAlive for the user's panel id, including false on a database
            // error; userData must not be null.
            return IsPanelAlive(userData.PanelId);
        }

        /// <summary>
        /// Runs two lookups: the panel row by id, whose result (null for an unknown id) is passed
        /// straight to SetCmsPanelInfoFromPanelInfo, and the XML data map, which is an empty string
        /// when the panel has none.
        /// </summary>
        public CmsPanelInfo GetCmsPanelInfo(int panelId)
        {
            var cmsPanelInfo = new CmsPanelInfo();
            var panelInfo = GetPanelInfoById(panelId);
            cmsPanelInfo.SetCmsPanelInfoFromPanelInfo(panelInfo);
            cmsPanelInfo.XmlDataMap = GetXmlDataMapForPanelId(panelId);
            return cmsPanelInfo;
        }

        /// <summary>
        /// Credentials, security check and the optional period are handed to the procedure
        /// unchanged, and it decides which panels to return; activePeriod defaults to null.
        /// </summary>
        public IList<CmsPanelInfo> GetValidatedActivePanels(string email, string password,
            BackOfficeSecurityCheck backOfficeSecurityCheck, int? activePeriod = null)
        {
            var panelInfoList = new List<CmsPanelInfo>();
            using (var activePanels = DatabaseConnector.ExecuteReader("uspWS_GetActivePanels",
                email, password, backOfficeSecurityCheck, activePeriod))
            {
                while (activePanels.Read())
                {
                    panelInfoList.Add(new CmsPanelInfo()
                    {
                        Id = (int)activePanels["PanelId"],
                        SiteName = activePanels["SiteName"].ToString(),
                        IsActive = ((int)activePanels["Active"] == 1),
                    });
                }
            }

            return panelInfoList;
        }

        public string GetXmlDataMapForPanelId(int panelId)
        {
            // Stays empty when the procedure returns no row; only the first row's MapContent is
            // read, and a DBNull there would fail the string cast.
            var mapContent = string.Empty;

            using (var reader = DatabaseConnector.ExecuteReader("uspGetPanelDataMapForPanelId", panelId))
            {
                if (reader.Read())
                {
                    mapContent = (string)reader["MapContent"];
                }
            }

            return mapContent;
        }


        /// <summary>
        /// Get panel capabilities
        /// </summary>
        /// <param name="userId"></param>
        /// <returns>UserPanel</returns>
        public UserPanel GetUserPanel(int userId)
        {
            // Created up front so the finally block can read userPanel.PanelType even on the paths
            // that return null or throw.
            var userPanel = new UserPanel();
            try
            {
                _logger.DebugMethodEntrance("GetUserPanel", null, Guid.Empty, Guid.Empty, userId);

                using (var panels = DatabaseConnector.ExecuteReader("uspWS_GetUserPanels", userId))
                {
                    // Returns null when there is no row, or when Panel_Id or Panel_Type_Code is
                    // null, DBNull or empty text; Read() comes first so the columns are only
                    // touched when a row exists.
                    if (!panels.Read() || (panels["Panel_Id"] == null) || (panels["Panel_Id"].Equals(DBNull.Value) ||
                        panels["Panel_Id"].ToString() == "") || (panels["Panel_Type_Code"] == null) ||
                        panels["Panel_Type_Code"].Equals(DBNull.Value) || panels["Panel_Type_Code"].ToString() == "")
                    {
                        return null;
                    }

                    // Both ids are parsed from their text form, so non-numeric text throws
                    // FormatException; a DBNull Site_Name becomes an empty string through
                    // ToString.
                    userPanel = new UserPanel()
                    {
                        PanelId = int.Parse(panels["Panel_Id"].ToString()),
                        PanelType = int.Parse(panels["Panel_Type_Code"].ToString()),
                        InstallationSiteName = panels["Site_Name"].ToString()
                    };
                    return userPanel;
                }
            }
            finally
            {
                _logger.DebugMethodExit("IsUserAuthenticated", userId, userPanel.PanelType);
            }
        }


        public string GetTimeZone(int panelId)
        {
            var timeZoneName = string.Empty;
            try
            {
                _logger.DebugMethodEntrance("GetTimeZone", panelId, null, null);
                // The scalar is cast straight to string: a null result gives null, and any
                // non-string value, DBNull included, would throw InvalidCastException after the
                // exit log.
                timeZoneName = (string)DatabaseConnector.ExecuteScalar("uspNTF_GetPanelTimeZone", panelId);
                return timeZoneName;
            }
            finally
            {
                _logger.DebugMethodExit("GetTimeZone", panelId, null, null, timeZoneName);
            }
        }

        /// <summary>
        /// <para>Checks if panel's IS_STUN_CAPABLE field is True </para>
        /// </summary>
        /// <param name="panelId"></param>
        /// <returns></returns>
        public bool DoesPanelSupportStun(int panelId)
        {
            try
            {
                _logger.DebugMethodEntrance("DoesPanelSupportStun", panelId, Guid.Empty, Guid.Empty);
                bool isEnabled;
                var isStunEnabled = DatabaseConnector.ExecuteScalar("uspIsPanelStunEnabled", panelId);

                // A missing or DBNull flag is treated as no STUN support.
                if (isStunEnabled == null || isStunEnabled == DBNull.Value)
                {
                    return false;
                }

                // The value's text must parse as a boolean ("True"/"False", any case); a bit
                // column arrives as bool and parses, while text such as "1" fails and yields
                // false.
                return bool.TryParse(isStunEnabled.ToString(), out isEnabled) && isEnabled;
            }
            finally
            {
                _logger.DebugMethodExit("DoesPanelSupportStun", panelId);
            }
        }

        public Dictionary<Panel, NotificationProfile> GetPanelsByUser(int userId)
        {
            // Each row adds one entry keyed by a new Panel object; the Add call throws if the
            // dictionary already holds a key equal to one being added.
            Dictionary<Panel, NotificationProfile> panels = new Dictionary<Panel, NotificationProfile>();

            DataTable dt = DatabaseConnector.ExecuteDataTable("uspGetPanelsByUser", userId);
            foreach (DataRow drRow in dt.Rows)
            {
                // Panels without a notification profile get a fresh default NotificationProfile as
                // their value instead of null, so callers can read the value without a null check.
                NotificationProfile notifProfile = new NotificationProfile();
                if (drRow["NotificationsProfilesId"] != DBNull.Value)
                {
                    notifProfile = new NotificationProfile()
                    {
                        Id = ((int)drRow["NotificationsProfilesId"].ParseDbType(DbType.Int32)),
                        Name = ((string)drRow["NotificationsProfilesName"].ParseDbType(DbType.String))
                    };
                }
                panels.Add(
                    new Panel()
                    {
                        Id = (int)drRow["Id"].ParseDbType(DbType.Int32),
                        Name = (string)drRow["Name"].ParseDbType(DbType.String)
                    },
                    notifProfile);
            }

            return panels;
        }

        /// <summary>
        /// Used to record log for Pre-defined notifications
        /// </summary>
        /// <param name="panelId"></param>
        /// <param name="newValue"></param>
        public void ReocrdLogActivity(int panelId, int newValue)
        {
            try
            {
                _logger.DebugMethodEntrance("ReocrdLogActivity", null, Guid.Empty, Guid.Empty);
                // The Panic ID and Origin arguments are passed as null, with newValue in the third
                // position.
                DatabaseConnector.ExecuteNonQuery("uspClientsUpdate_Insert", panelId, /*Panic ID*/ null, newValue, /*Origin*/ null);
            }
            finally
            {
                _logger.DebugMethodExit("ReocrdLogActivity");
            }
        }

         public void UpdatePanelLastConnectionTime(int panelId)
        {
            // The entry log, including Environment.StackTrace, is written only in debug mode, so
            // the stack trace string is not built otherwise.
            if (_logger.DefaultLoggerDebugMode)
            {
                _logger.DebugMethodEntrance(nameof(UpdatePanelLastConnectionTime), "PanelId: " + panelId, Environment.StackTrace);
            }
            // No try/catch here: a database failure propagates to the caller without being logged
            // in this method.
            DatabaseConnector.ExecuteNonQuery("uspUpdateLastPanelConnection", panelId);

        }
        /// <summary>
        /// <para>Update panel Time zone</para>
        /// </summary>
        /// <param name="panelId"></param>
        /// <param name="timeZoneId"></param>
        public void SetTimeZone(int panelId, int timeZoneId)
        {
            try
            {
                // Exceptions from the procedure propagate after the finally writes the exit log.
                _logger.DebugMethodEntrance("SetTimeZone", panelId, timeZoneId);
                DatabaseConnector.ExecuteNonQuery("uspWS_SetPanelTimeZoneById ", panelId, timeZoneId);
            }
            finally
            {
                _logger.DebugMethodExit("SetTimeZone", panelId, timeZoneId);
            }
        }

        
        /// <summary>
        /// Direct pass-through without logging or error handling; any exception reaches the caller
        /// unchanged.
        /// </summary>
        public void UpdatePanelInformation(int panelId, short dtmfCode, string gsmSimNumberData, string gsmSimNumberVoice, string pstnNumber)
        {
            DatabaseConnector.ExecuteNonQuery("uspUpdatePanelInfo", panelId, dtmfCode, gsmSimNumberData, gsmSimNumberVoice, pstnNumber);
        }

        /// <summary>
        /// Direct pass-through; the installation site is set by its id.
        /// </summary>
        public void UpdatePanelInstallationSiteId(int panelId, int installationSiteId)
        {
            DatabaseConnector.ExecuteNonQuery("uspUpdatePanelInfoSiteName", panelId, installationSiteId);
        }

        /// <summary>
        /// Direct pass-through without logging.
        /// </summary>
        public void UpdatePanelName(int panelId, string name)
        {
            DatabaseConnector.ExecuteNonQuery("uspUpdatePanelName", panelId, name);
        }
        /// <summary>
        /// <para>Set the panel status to UnPanic</para>
        /// </summary>
        /// <param name="panelId"></param>
        /// <param name="panelUserId"></param>
        public void SetUnPanic(int panelId, int panelUserId)
        {
            try
            {
                _logger.DebugMethodEntrance("SetUnPanic", null, Guid.Empty, Guid.Empty);
                // The timestamp is DateTime.Now (local server time) taken at the moment of the
                // call.
                DatabaseConnector.ExecuteNonQuery("uspPANEL_SetUnPanic", panelId, panelUserId, DateTime.Now);
            }
            finally
            {
                _logger.DebugMethodExit("SetUnPanic");
            }
        }

        /// <summary>
        /// <para>Used to reset panel to factory settings</para>
        /// </summary>
        /// <param name="panelId"></param>
        public void ErasePanelData(int panelId)
        {
            // Failures are logged and swallowed, so the caller cannot tell whether the reset ran.
            try
            {
                _logger.DebugMethodEntrance("ErasePanelData", panelId);
                DatabaseConnector.ExecuteNonQuery("uspResetPanelToFactorySettings", panelId);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, nameof(ErasePanelData), panelId, string.Empty);
            }
            finally
            {
                _logger.DebugMethodExit("ErasePanelData", panelId);
            }
        }

        public int AddOrUpdatePanelBySerialNumber(string serialNumber, LORRITOR.Bumblebee.Events.ProtocolType panelProtocolId, LORRITOR.Bumblebee.Common.Types.PanelType panelType)
        {
            // The procedure's scalar is unboxed to int, so a null or DBNull result throws instead
            // of returning an id.
            return (int)DatabaseConnector.ExecuteScalar("uspPanel_SetPanelBySerialNumber", serialNumber, panelProtocolId, panelType);
        }

        /// <summary>
        /// The email is only logged and the password is neither logged (shown as ***) nor passed
        /// on; the panel's protocol is derived from the panel type through
        /// PanelTypeToProtocolTypeConverter.
        /// </summary>
        public void AddNewPanel(int panelAccount, int panelType, int dtmfCode,
            string gsmDataPhoneNumber, string gsmVoicePhoneNumber, string pstnPhoneNumber,
            bool isStunEnabled, string backofficeEmail, string backofficePassword, string serialNumber = null)
        {
            try
            {
                _logger.DebugMethodEntrance("AddNewPanel", panelAccount, panelType, dtmfCode, gsmDataPhoneNumber,
                    gsmVoicePhoneNumber, pstnPhoneNumber, isStunEnabled, backofficeEmail, "***");
                // The procedure takes the voice number before the data number, the reverse of this
                // method's parameter order, with a literal 1 after the type and a null before the
                // STUN flag.
                DatabaseConnector.ExecuteNonQuery("uspAddNewPanel", panelAccount, panelType, 1, serialNumber, dtmfCode, gsmVoicePhoneNumber, gsmDataPhoneNumber, pstnPhoneNumber,
                    (int)PanelTypeToProtocolTypeConverter.Convert((LORRITOR.Bumblebee.Common.Types.PanelType)panelType), null, isStunEnabled);
            }
            catch (SqlException exception)
            {
                // Every SqlException is logged before the severity check below.
                _logger.Error(exception, nameof(AddNewPanel), panelAccount, string.Empty);

                // Only the first error's severity class is checked: class 11 is logged and
                // swallowed so the method returns normally, and any other class is rethrown.
                if (exception.Errors[0].Class != 11)
                {
                    throw;
                }
            }
            catch (Exception exception)
            {
                _logger.Error(exception, nameof(AddNewPanel), panelAccount, string.Empty);
                throw;
            }
            finally
            {
                _logger.DebugMethodExit("AddNewPanel", panelAccount, panelType, dtmfCode,
                    gsmDataPhoneNumber, gsmVoicePhoneNumber, pstnPhoneNumber, isStunEnabled, backofficeEmail, "***");
            }
        }

        /// <summary>
        /// Returns the procedure's scalar as int; like AddNewPanel it passes the voice number
        /// before the data number and masks the password in logs, and a null isStunEnabled is
        /// passed through as null.
        /// </summary>
        public int ModifyPanel(int panelAccount, int dtmfCode, string gsmDataPhoneNumber, string gsmVoicePhoneNumber,
            string pstnPhoneNumber, bool? isStunEnabled, string backofficeEmail, string backofficePassword)
        {
            try
            {
                _logger.DebugMethodEntrance("ModifyPanel", panelAccount, dtmfCode, gsmDataPhoneNumber,
                    gsmVoicePhoneNumber, pstnPhoneNumber, isStunEnabled, backofficeEmail, "***");
                return (int)DatabaseConnector.ExecuteScalar("uspModifyPanel", panelAccount, 1, dtmfCode,
                    gsmVoicePhoneNumber, gsmDataPhoneNumber, pstnPhoneNumber, null, isStunEnabled);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, nameof(ModifyPanel), panelAccount, string.Empty);
                throw;
            }
            finally
            {
                _logger.DebugMethodExit("ModifyPanel", panelAccount, dtmfCode, gsmDataPhoneNumber,
                    gsmVoicePhoneNumber, pstnPhoneNumber, isStunEnabled, backofficeEmail, "***");
            }
        }

        /// <summary>
        /// <para>Get panel settings</para>
        /// </summary>
        /// <param name="panelId">Panel ID</param>
        /// <returns>Full PanelSettings objects</returns>
        public PanelSettings GetSettings(int panelId)
        {
            try
            {
                _logger.DebugMethodEntrance("GetSettings", panelId);

                // Rows[0] throws when the panel has no settings row; that exception is logged and
                // rethrown rather than turned into null.
                var dt = DatabaseConnector.ExecuteDataTable("uspPanel_GetPanelSettings", panelId);
                return PanelSettings.GetPanelSettingsFromDataRow(dt.Rows[0]);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, nameof(GetSettings), panelId);
                throw;
            }
            finally
            {
                _logger.DebugMethodExit("GetSettings", panelId);
            }
        }

        /// <summary>
        /// <para>Update panel settings</para>
        /// </summary>
        /// <param name="panelId">Panel ID</param>
        /// <param name="currencyId">Panel currency ID</param>
        /// <param name="powerUnitPrice">Electricity usage price</param>
        /// <param name="defaultTemperatureDevice">Default temperature device</param>
        /// <param name="defaultPowerMeteringDeviceId">Default power metering device ID</param>
        public void SetSettings(int panelId, short currencyId, decimal powerUnitPrice,
            Device defaultTemperatureDevice, int defaultPowerMeteringDeviceId)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// <para>Set a default panel</para>
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="panelId"></param>
        public void SetDefaultPanel(string userName, int panelId)
        {
            try
            {
                _logger.DebugMethodEntrance("SetDefaultPanel", userName, panelId);
                // ExecuteScalar is used but its result is discarded; errors are logged and
                // rethrown.
                DatabaseConnector.ExecuteScalar("uspSetDefaultPanel", userName, panelId);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, nameof(SetDefaultPanel), userName, panelId);
                throw;
            }
            finally
            {
                _logger.DebugMethodExit("SetDefaultPanel", userName, panelId);
            }
        }

        /// <summary>
        /// Delete a panel from Database
        /// </summary>
        /// <param name="panelId">Panel ID</param>
        /// <param name="serialNumber">Panel serialNumber</param>
        public void DeletePanelAccount(int panelId, string serialNumber)
        {
            try
            {
                _logger.DebugMethodEntrance("DeletePanelAccount", panelId, serialNumber);
                // Both the id and the serial number are sent to the procedure; the scalar result
                // is discarded.
                DatabaseConnector.ExecuteScalar("uspFRS_DeleteAccount", panelId, serialNumber);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, nameof(DeletePanelAccount), panelId, serialNumber);
                throw;
            }
            finally
            {
                _logger.DebugMethodExit("DeletePanelAccount", panelId, serialNumber);
            }
        }

        public void SetAccountPlan(int panelId, int planId)
        {
            try
            {
                _logger.DebugMethodEntrance("SetAccountPlan", panelId, planId);
                // Errors are logged with both ids and rethrown.
                DatabaseConnector.ExecuteNonQuery("uspSetAccountPlan", panelId, planId);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, nameof(SetAccountPlan), panelId, planId);
                throw;
            }
            finally
            {
                _logger.DebugMethodExit("SetAccountPlan", panelId, planId);
            }
        }

        public PanelServicePackage GetAccountPlan(int panelId)
        {
            try
            {
                _logger.DebugMethodEntrance("GetAccountPlan", panelId);
                var dt = DatabaseConnector.ExecuteDataTable("uspGetAccountPlan", panelId);
                // Returns null when the panel has no current plan row.
                return dt.Rows.Count > 0 ? PanelServicePackage.GetPanelServicePackageFromDataRow(dt.Rows[0]) : null;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, nameof(GetAccountPlan), panelId);
                throw;
            }
            finally
            {
                _logger.DebugMethodExit("GetAccountPlan", panelId);
            }
        }

        public List<PanelServicePackageBase> GetAvailableAccountPlans(int panelId)
        {
            try
            {
                _logger.DebugMethodEntrance("GetAvailableAccountPlans", panelId);
                var dt = DatabaseConnector.ExecuteDataTable("usp_GetAvailableAccountPlans", panelId);
                // Returns null, not an empty list, when no plans are available; otherwise one
                // entry per row in procedure order.
                return dt.Rows.Count > 0 ? dt.Rows.Cast<DataRow>()
                    .Select(PanelServicePackageBase.GetPanelServicePackageBaseFromDataRow).ToList() : null;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, nameof(GetAvailableAccountPlans), panelId);
                throw;
            }
            finally
            {
                _logger.DebugMethodExit("GetAvailableAccountPlans", panelId);
            }
        }

        public DataTable GetAccountPlansHistoryDays(int panelGroupId,
            ServicePackageHistoryFilterParameters filterParameters)
        {
            try
            {
                _logger.DebugMethodEntrance("GetAccountPlansHistoryDays", panelGroupId, filterParameters);
                // PanelIds is sent as one comma-separated string: {3, 7, 12} becomes "3,7,12", a
                // null list becomes null, and an empty list becomes an empty string;
                // filterParameters itself must not be null.
                return DatabaseConnector.ExecuteDataTable("usp_GetAccountPlansHistoryDays", 
                    panelGroupId, 
                    filterParameters.PanelIds == null ? null : string.Join(",", filterParameters.PanelIds),
                    filterParameters.FromDate, 
                    filterParameters.ToDate);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, nameof(GetAccountPlansHistoryDays), panelGroupId, filterParameters);
                throw;
            }
            finally
            {
                _logger.DebugMethodExit("GetAccountPlansHistoryDays", panelGroupId, filterParameters);
            }
        }

        public DataTable GetAccountPlansHistoryDates(int panelGroupId,
            ServicePackageHistoryFilterParameters filterParameters)
        {
            try
            {
                _logger.DebugMethodEntrance("GetAccountPlansHistoryDates", panelGroupId, filterParameters);
                // Same arguments and PanelIds encoding as GetAccountPlansHistoryDays; only the
                // procedure differs.
                return DatabaseConnector.ExecuteDataTable("usp_GetAccountPlansHistoryDates",
                    panelGroupId,
                    filterParameters.PanelIds == null ? null : string.Join(",", filterParameters.PanelIds),
                    filterParameters.FromDate,
                    filterParameters.ToDate);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, nameof(GetAccountPlansHistoryDates), panelGroupId, filterParameters);
                throw;
            }
            finally
            {
                _logger.DebugMethodExit("GetAccountPlansHistoryDates", panelGroupId, filterParameters);
            }
        }

        public PanelServicePackage GetAccountPlanById(int panelId, int planId)
        {
            try
            {
                _logger.DebugMethodEntrance("GetAccountPlanById", panelId, planId);
                var dt = DatabaseConnector.ExecuteDataTable("uspGetAccountPlanById", panelId, planId);
                // Unlike GetAccountPlan, a missing row makes Rows[0] throw, which is logged and
                // rethrown.
                return PanelServicePackage.GetPanelServicePackageFromDataRow(dt.Rows[0]);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, nameof(GetAccountPlanById), panelId, planId);
                throw;
            }
            finally
            {
                _logger.DebugMethodExit("GetAccountPlanById", panelId, planId);
            }
        }

        public void SetSuspendStatus(int panelId, bool isSuspended)
        {
            try
            {
                _logger.DebugMethodEntrance("SetSuspendStatus", panelId, isSuspended);
                // Errors are logged with the requested status and rethrown.
                DatabaseConnector.ExecuteNonQuery("uspSuspendPanel", panelId, isSuspended);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, nameof(SetSuspendStatus), panelId, isSuspended);
                throw;
            }
            finally
            {
                _logger.DebugMethodExit("SetSuspendStatus", panelId, isSuspended);
            }
        }

        public PanelSuspendList GetPanelSuspendStatus(int panelId)
        {
            try
            {
                _logger.DebugMethodEntrance("GetPanelSuspendStatus", panelId);
                var dt = DatabaseConnector.ExecuteDataTable("uspGetPanelSuspendStatus", panelId);
                // Returns null when no suspend row exists; otherwise only the first row is mapped.
                return dt.Rows.Count == 0 ? null : PanelSuspendList.GetPanelSuspendListFromDataRow((dt.Rows[0]));
            }
            catch (Exception exception)
            {
                _logger.Error(exception, nameof(GetPanelSuspendStatus), panelId, string.Empty);
                throw;
            }
            finally
            {
                _logger.DebugMethodExit("GetPanelSuspendStatus", panelId);
            }
        }

        public void SetPanelConfigurations(int panelId, PanelConfigurationCollection panelConfigurations)
        {
            try
            {
                // panelConfigurations must not be null, since ToString is called on it before the
                // loop.
                _logger.DebugMethodEntrance("SetPanelConfigurations", panelId, panelConfigurations.ToString());
                // Each configuration is written by its own procedure call in enumeration order; an
                // exception ends the loop and is rethrown, and this method does nothing to undo
                // the calls already made.
                foreach (var panelConfiguration in panelConfigurations)
                {
                    // The configuration type goes in as its int value and the configuration's
                    // content as its ToString text.
                    DatabaseConnector.ExecuteNonQuery("uspUpdatePanelConfiguration", panelId, (int)panelConfiguration.PanelConfigurationType,
                        panelConfiguration.ToString());
                }
            }
            catch (Exception exception)
            {
                _logger.Error(exception, nameof(SetPanelConfigurations), panelId, panelConfigurations.ToString());
                throw;
            }
            finally
            {
                _logger.DebugMethodExit("SetPanelConfigurations", panelId, panelConfigurations.ToString());
            }
        }

        public PanelConfigurationCollection GetPanelConfigurations(int panelId)
        {
            // Assigned only inside the try; when an exception occurs it is rethrown, so the return
            // below runs only after a successful read.
            PanelConfigurationCollection panelConfigurationCollection;
            try
            {
                _logger.DebugMethodEntrance("GetPanelConfigurations", panelId);
                var dt = DatabaseConnector.ExecuteDataTable("uspGetPanelConfigurations", panelId);

                panelConfigurationCollection = new PanelConfigurationCollection();
                // Returns an empty collection when the panel has no configuration rows.
                panelConfigurationCollection.AddRange(dt.Rows.Cast<DataRow>()
                    .Select(PanelConfiguration.GetPanelConfigurationFromDataRow));
            }
            catch (Exception exception)
            {
                _logger.Error(exception, nameof(GetPanelConfigurations), panelId);
                throw;
            }
            finally
            {
                _logger.DebugMethodExit("GetPanelConfigurations", panelId);
            }
            return panelConfigurationCollection;
        }

        public IList<PanelCapability> GetPanelCapabilities(int panelId)
        {
            try
            {
                _logger.DebugMethodEntrance("GetPanelCapabilities", panelId);
                var dt = DatabaseConnector.ExecuteDataTable("uspGetPanelCapabilities", panelId);
                var capabilities = new List<PanelCapability>();
                // No rows gives an empty list; otherwise the list gets exactly one entry per
                // PanelCapabilities member, in Enum.GetValues order, read from the first row only.
                if (dt.Rows.Count > 0)
                {
                    foreach (PanelCapabilities value in Enum.GetValues(typeof(PanelCapabilities)))
                    {
                        // Columns are matched by the member's name (format "G"). For example, if
                        // the table has a column named after the first member holding true and no
                        // column for the second, the list holds the first member enabled and the
                        // second disabled.
                        if (dt.Columns.Contains($"{value:G}"))
                        {
                            capabilities.Add(new PanelCapability
                            {
                                PanelCapabilityType = value,
                                Enabled = (bool)dt.Rows[0][$"{value:G}"].ParseDbType(DbType.Boolean)
                            });
                        }
                        else
                        {
                            // A capability with no matching column is reported as disabled rather
                            // than left out.
                            capabilities.Add(new PanelCapability
                            {
                                PanelCapabilityType = value,
                                Enabled = false
                            });
                        }
                    }
                }
                return capabilities;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, nameof(GetPanelCapabilities), panelId);
                throw;
            }
            finally
            {
                _logger.DebugMethodExit("GetPanelCapabilities", panelId);
            }
        }

        public void RemoveUnavailablePushToken(string expiredDeviceSubscriptionId)
        {
            // The entry is logged before the try, so it is written even if the call below fails.
            _logger.DebugMethodEntrance(nameof(RemoveUnavailablePushToken), expiredDeviceSubscriptionId);
            try
            {
                DatabaseConnector.ExecuteScalar("uspNTF_RemoveUnavailablePushToken", expiredDeviceSubscriptionId);
            }
            catch (Exception exception)
            {
                // Failures are logged and swallowed; the caller gets no indication that the token
                // was not removed.
                _logger.Error(exception, nameof(RemoveUnavailablePushToken), expiredDeviceSubscriptionId);
            }
            finally
            {
                _logger.DebugMethodExit(nameof(RemoveUnavailablePushToken), expiredDeviceSubscriptionId);
            }
        }

   
    }
}
