/*
 * Finds a device by serial number and hardware type, then builds an IDeviceWithRegistrationData
 * from the IoC container with the device's panel id, its loaded details and its first mobile
 * pairing. Everything is read within one context, which is disposed before the result is returned.
 */
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Enums.Adl;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Device;
using ElraRa.Infrastructure.Interfaces.Panel;

namespace ElraRa.DataAccess
{
    public partial class DevicesDataManagerAdl : BaseDataAccess, IDevicesDataManagerAdl
    {
        /// <summary>
        /// The device with this serial and hardware type, its panel and its first mobile pairing; null when no device matches.
        /// </summary>
        public IDeviceWithRegistrationData GetDeviceWithRegistrationData(string serialNumber, AdlHardwareDeviceTypeEnum hardwareDeviceType)
        {
            using (var ctx = new HC_DBEntities())
            {
                // If several devices match, the first one returned by the database is used.
                var device = ctx.InstallationTbl.FirstOrDefault(o => o.Serial == serialNumber && o.HardwareType == (int)hardwareDeviceType);
                if (device == null)
                {
                    return null;
                }

                var result = IocManager.Instance.Resolve<IDeviceWithRegistrationData>();
                // A device with no panel gets panel id 0.
                result.PanelId = device.iCpId.GetValueOrDefault();
                result.Device = LoadDeviceDetails(ctx, device);
                // The pairing navigation is read while ctx is still open; only the first pairing
                // is used.
                var pairing = device.MobileApplicationDevices.FirstOrDefault();
                result.MobilePairing = pairing == null ? null : GetDeviceMobilePairingFromDb(new DbDeviceWithMobileParing { Device = device, Pairing = pairing });
                return result;
            }
        }
    }
}
