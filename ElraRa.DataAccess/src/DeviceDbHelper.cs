/*
 * Copies one installation row from the database onto a device object. Nullable numeric columns
 * fall back to their defaults and are cast to enums, and the hardware type goes through a helper
 * that keeps null when the column is null. Attribute rows whose keys parse as attribute enum names
 * are gathered into a new collection resolved from the IoC container.
 */
using System;
using System.Runtime.CompilerServices;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Interfaces.Device;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.PanelInformation;

namespace ElraRa.DataAccess
{
    internal static class DeviceDbHelper
    {
        public static void LoadDeviceDetails(InstallationTbl installationTbl, IDeviceAdl device)
        {
            
            // GetValueOrDefault turns a null column into 0, so a missing family, id, activity or
            // base type becomes the zero value of its type or enum.
            device.DeviceFamily = installationTbl.iDeviceFamily.GetValueOrDefault();
            device.DeviceId = installationTbl.iDevRoomId.GetValueOrDefault();
            device.ActivityType = (ActvtTypes)installationTbl.iActivityDevId.GetValueOrDefault();
            device.Label = installationTbl.sLabel;
            device.DeviceIdentifier = installationTbl.RowId;
            device.Id = installationTbl.iInstallationId;
            device.Serial = installationTbl.Serial;
            // A null bIsIpd counts as false.
            device.IsCamera = installationTbl.bIsIpd.HasValue && installationTbl.bIsIpd.Value;
            device.CreatedUtc = installationTbl.CreatedUtc;
            device.UpdatedUtc = installationTbl.UpdatedUtc;
            device.HardwareType = GetDeviceHardwareType(installationTbl.HardwareType);
            device.BaseDeviceType = (Infrastructure.Enums.AdlEventModel.DEVICE_TYPE)installationTbl.BaseDeviceType.GetValueOrDefault();
            // With no pairing time the device keeps whatever start time it already had.
            if (installationTbl.OpenPairingUtc.HasValue)
            {
                device.RegistrationProcessStartUtc = installationTbl.OpenPairingUtc.GetValueOrDefault();
            }

            // A new collection is resolved for each call, so a device never shares attributes with
            // another.
            var deviceAttributes = Infrastructure.Infrastructure.Ioc.IocManager.Instance.Resolve<IPanelInformationRecordAttributeCollection>();
            foreach (var deviceAttribute in installationTbl.DeviceAttributes)
            {
                // Keys that do not parse as enum names or numbers are skipped without error.
                if (Enum.TryParse(deviceAttribute.AttributeKey, out PanelInformationRecordAttributeTypeEnum key))
                {
                    deviceAttributes.Add(key, deviceAttribute.AttributeValue);
                }
            }

            device.DeviceAttributes = deviceAttributes;
        }

        private static Infrastructure.Enums.Adl.AdlHardwareDeviceTypeEnum? GetDeviceHardwareType(int? hardwareTypeValue) 
        {
            if(!hardwareTypeValue.HasValue)
                return null;
            // A numeric string parses into that numeric value of the enum.
            if (!Enum.TryParse(hardwareTypeValue.Value.ToString(), out Infrastructure.Enums.Adl.AdlHardwareDeviceTypeEnum deviceHardwareType)) 
            {
                return null;
            }

            return deviceHardwareType;
        }
    }
}
