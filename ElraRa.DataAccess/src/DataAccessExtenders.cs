/*
 * Builds a FaultDevice from one database row and adds it to the given list only when the row
 * reports at least one fault: tamper, open, or lost supervision.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ElraRa.Infrastructure.Entites;
using ElraRa.Infrastructure.JsonEntities;

namespace ElraRa.DataAccess
{
    public static class DataAccessExtenders
    {


        public static void AddFaultDeviceFromDataRow(this IList<FaultDevice> faultDevices, DataRow dataRow)
        {
            // int.Parse throws if DeviceId or DeviceType is null or not numeric, and in that case
            // nothing is added.
            FaultDevice faultDevice = new FaultDevice()
            {
                DeviceId = int.Parse(dataRow["DeviceId"].ToString()),
                DeviceType = int.Parse(dataRow["DeviceType"].ToString()),
                Label = dataRow["Label"].ToString(),
                IsTamper = (bool?)dataRow["IsTampered"].ParseDbType(DbType.Boolean) ?? false,
                IsOpen = (bool?)dataRow["IsOpen"].ParseDbType(DbType.Boolean) ?? false,
                IsSupervisionLost = (bool?)dataRow["HasSupervisionFault"].ParseDbType(DbType.Boolean) ?? false,
            };

            // A flag that ParseDbType returns as null counts as false, so a row with no true flag
            // leaves the list unchanged.
            if (faultDevice.IsTamper || faultDevice.IsOpen || faultDevice.IsSupervisionLost) faultDevices.Add(faultDevice);
        }

    }
}
