/*
 * Device pairs a numeric id with a DeviceType and derives from that type whether the device counts
 * as a security device. ToString and IsSecurityDevice both read the two settable properties on
 * each call, so neither holds any state of its own.
 */
using System;

namespace ElraRa.DataAccess
{
    using ElraRa.Infrastructure.Entites;
    public class Device
    {
        /// <summary>
        /// Sets and gets the DeviceId.
        /// </summary>
        public int DeviceId { get; set; }

        /// <summary>
        /// Sets and gets the DeviceType.
        /// </summary>
        public DeviceType DeviceType { get; set; }

        public override string ToString()
        {
            // For DeviceId 5 and DeviceType NapDoor this yields "Device: [DeviceId = 5, Type =
            // NapDoor]", since the enum is formatted by its member name.
            return String.Format("Device: [DeviceId = {0}, Type = {1}]", DeviceId, DeviceType);
        }

        public bool IsSecurityDevice 
        {
            get
            {
                // The answer is worked out from DeviceType on every read and never cached, so
                // changing DeviceType changes the result at once.
                switch (DeviceType)
                {
                    case DeviceType.ChuternetSecurity:
                    case DeviceType.NapDoor:
                    case DeviceType.Module1:
                    case DeviceType.Module2:
                    case DeviceType.W_2_0_Device:
                    case DeviceType.ModuleMng:
                    case DeviceType.InnerBlikSecurity:
                    case DeviceType.MsmmModule1:
                    case DeviceType.MsmmModule2:
                    case DeviceType.WpanChuternetSecurity:
                    case DeviceType.WpanNapDoor:
                    case DeviceType.WpanModule1:
                    case DeviceType.WpanModule2:
                    case DeviceType.CylinderManager:
                    case DeviceType.WpanFdMsmmModule1:
                    case DeviceType.WpanFdMsmmModule2:
                    case DeviceType.ChuternetMaster:
                    case DeviceType.ChuternetSlave:
                    case DeviceType.WpanMsmm:
                    case DeviceType.CUM:
                    case DeviceType.CIM:
                    case DeviceType.PTM:
                        return true;
                    // Every type not listed falls here, including enum members added later, so a
                    // new security type reports false until a case is added above.
                    default:
                        return false;
                }
            }
        }
    }
}
