using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// This is the default installation table.
    /// When a new device is added to a control panel, the system copies the information from this table to the InstallationTbl  for that device.
    /// This contains installation information such as sensor placement, IPD etc.
    /// </summary>
    public class DefaultInstallationTable
    {
        /// <summary>
        /// Every column other than the key is nullable, so a template row may leave fields empty.
        /// They are then copied into the installation as they are.
        /// </summary>
        public int DefaultInstallationID { get; set; }
        public Nullable<int> iActivityDevId { get; set; }
        public Nullable<int> iDevRoomId { get; set; }
        public string sLabel { get; set; }
        public Nullable<bool> bIsIpd { get; set; }
        public Nullable<int> iDeviceFamily { get; set; }
        public Nullable<int> iDevRelated { get; set; }
        /// <summary>
        /// A nullable link, so a template row need not belong to a service package.
        /// </summary>
        public Nullable<int> ServicePackageId { get; set; }

        public virtual ServicePackages ServicePackage { get; set; }
    }
}
