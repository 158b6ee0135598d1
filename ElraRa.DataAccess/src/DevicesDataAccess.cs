/*
 * Runs device-related stored procedures, passing each method's arguments positionally to
 * DatabaseConnector and turning the scalar, table or data set result into a typed value. Most
 * scalar methods log through _logger in a finally block, so the exit entry is written even when
 * the call throws. CheckAndUpdateDeviceId chains three calls: an id existence check, fetching a
 * free id, and writing it back. GetDevicesWithStatuses converts rows one at a time and logs and
 * skips rows that fail.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ElraRa.Infrastructure.Devices;
using ElraRa.Infrastructure.Entites;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;

namespace ElraRa.DataAccess
{
    public class DevicesDataAccess : BaseDatabaseObject, IDevicesDataManager
    {
        private static readonly Logger Logger = new Logger(typeof(DevicesDataAccess), ElraRaLogicalUnit.DataAccess);

        public DevicesDataAccess()
        {
            
        }
        public DeviceWithStatusesResult GetDevicesWithStatuses(int panelId,
                                                               int userRoleId,
                                                               ResponseCode response,
                                                               string deviceType,
                                                               DateTime? lastUpdateTime = null,
                                                               bool includeDeletedDevices = false)
        {
            // An empty deviceType is sent to the procedure as null, the same as passing null.
            deviceType = deviceType == string.Empty ? null : deviceType;
            DeviceWithStatusesResult result = new DeviceWithStatusesResult
            {
                Response = response,
                Value = new List<DeviceWithStatuses>()
            };
            // Arguments are positional, and the trailing 1, 1 are fixed values sent on every call.
            // Only the first table of the returned set is read.
            using (DataSet ds = DatabaseConnector.ExecuteDataSet("uspState_GetCurrentSystemStateWithDeviceStatuses", panelId, userRoleId, lastUpdateTime, deviceType, 1, 1))
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // A row that fails to convert is logged and skipped rather than aborting the
                    // loop, so the result can hold fewer devices than there are rows.
                    try
                    {
                        DeviceWithStatuses device = DeviceWithStatuses.GetDeviceFromDataRow(row);
                        // Deleted devices are dropped unless includeDeletedDevices is true.
                        if (includeDeletedDevices || !device.IsDeleted)
                        {
                            result.Value.Add(device);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, "GetDevicesList");
                    }
                }
            }
            return result;
        }

        public bool IsDeviceLabelNameUnique(int panelId, int devicetype, string labeleName)
        {
            try
            {
                _logger.DebugMethodEntranceWithPanelId(nameof(IsDeviceLabelNameUnique), panelId,new { panelId, labeleName});
                // Convert.ToBoolean maps a numeric scalar such as 1 to true and 0 to false.
                return Convert.ToBoolean(DatabaseConnector.ExecuteScalar("uspStateDevices_IsLabelNameUnique", panelId, devicetype, labeleName));
               
            }
            finally
            {
                _logger.DebugMethodExit(nameof(IsDeviceLabelNameUnique), panelId, new { panelId, labeleName });
            }
        }

        public bool IsDeviceExist(string serialNumber, int deviceType, int panelId,bool toCurrentPanel,bool isDeleted)
        {
            try
            {
                // The two flags are sent as 1 or 0 rather than as booleans.
                return Convert.ToBoolean(DatabaseConnector.ExecuteScalar("uspStateDevices_IsDeviceExist", serialNumber, deviceType, panelId,toCurrentPanel?1:0,isDeleted?1:0));
            }
            finally
            {
                // Only the exit is logged, and it uses the procedure name rather than the method
                // name.
                _logger.DebugMethodExit("uspStateDevices_IsDeviceExist", serialNumber);
            }
        }

        public object UpdateAttribute(string password, string serialNumber, string name)
        {
            // Returns the raw scalar with no conversion and no logging.
            return DatabaseConnector.ExecuteScalar("uspUpdateAttribute", password, serialNumber, name);
        }


        public int GetAvailableDeviceId(int panelId, int deviceType)
        {
            try
            {
                _logger.DebugMethodEntrance(nameof(GetAvailableDeviceId), new { panelId, deviceType });
                // The cast unboxes, so it throws if the scalar is not a boxed int, for example
                // null or DBNull.
                return (int)DatabaseConnector.ExecuteScalar("uspStateDevices_GetAvailableDeviceId", panelId, deviceType);
            }
            finally
            {
                _logger.DebugMethodExit(nameof(GetAvailableDeviceId), new { panelId, deviceType });
            }
        }

        public int GetDeviceId(int panelId, int deviceType)
        {
            try
            {
                _logger.DebugMethodEntrance(nameof(GetDeviceId), new { panelId, deviceType });
                return (int)DatabaseConnector.ExecuteScalar("uspStateDevices_GetDeviceId", panelId, deviceType);
            }
            finally
            {
                _logger.DebugMethodExit(nameof(GetDeviceId), new { panelId, deviceType });
            }
        }

        public int? GetDeviceKeyBySerialNumber(int panelId, string serialNumber, int deviceType,bool isDeleted)
        {
            // The nullable cast lets a null scalar come back as null, but DBNull would still make
            // it throw.
            return (int?)DatabaseConnector.ExecuteScalar("uspStateDevices_GetKeyBySerialNumber", panelId, serialNumber, deviceType,isDeleted?1:0);
        }

        public IList<StateDevice> GetListStateDeviceBySerialNumber(string serialNumber)
        {
            IList<StateDevice> result = new List<StateDevice>();
            // Every row is converted. Unlike GetDevicesWithStatuses, a row that fails to convert
            // throws out of this method.
            using (DataTable stateDevices = DatabaseConnector.ExecuteDataTable("uspState_GetStateDevicesBySerialNumber", serialNumber))
            {
                foreach (DataRow row in stateDevices.Rows)
                {
                    StateDevice stateDevice = StateDevice.GetStateDeviceFromDataRow(row);
                    result.Add(stateDevice);
                }
            }
            return result;

        }

        /// <summary>
        /// If deviceId is already taken, the ref parameter is replaced with a free id, which is
        /// then written for serialNumer. For example, a taken 5 might become 7, and the caller sees
        /// 7. Otherwise deviceId is left unchanged. The check, fetch and update are separate calls
        /// with no shared transaction here.
        /// </summary>
        public void CheckAndUpdateDeviceId(string serialNumer, int panelId, int deviceType, ref int deviceId)
        {
            if (IsDeviceIdExist(serialNumer, panelId, deviceId, deviceType))
            {
                deviceId = GetAvailableDeviceId(panelId, deviceType);
                UpdatDeviceId(serialNumer, panelId, deviceId);
            }
        }

        public bool IsDeviceIdExist(string serialNumber, int panelId, int deviceId, int deviceType)
        {
            try
            {
                return Convert.ToBoolean(DatabaseConnector.ExecuteScalar("uspStateDevices_IsDeviceIdAllreadyExist", serialNumber, panelId, deviceId, deviceType));
            }
            finally
            {
                _logger.DebugMethodExit("uspStateDevices_IsDeviceIdAllreadyExist", serialNumber);
            }
        }

        public void UpdatDeviceId(string serialNumber, int panelId, int deviceId)
        {
            DatabaseConnector.ExecuteNonQuery("uspStateDevices_UpdateDeviceId", serialNumber, panelId, deviceId);
        }


        public string GetAttributeValue(string serialNumber, string name, int key)
        {
            try
            {
                _logger.DebugMethodEntrance(nameof(GetAttributeValue), serialNumber, new { name, key });
                // A null scalar comes back as null, while DBNull would make the cast throw.
                return (string)DatabaseConnector.ExecuteScalar("uspAttributes_GetValue", serialNumber, name, key);
            }
            finally
            {
                _logger.DebugMethodExit(nameof(GetAttributeValue), serialNumber, new { name, key });
            }
        }
    }
}
