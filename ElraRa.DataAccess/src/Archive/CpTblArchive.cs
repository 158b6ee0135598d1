/*
 * Carries one record of panel identity, hardware revision and feature-support values as settable
 * auto-properties with no logic of its own. The Support and Supports flags are non-nullable bools
 * that read false when never assigned. The revision and production numbers are Nullable<int> and
 * stay null until set.
 */
using System;

namespace ElraRa.DataAccess.Archive
{
    public class CpTblArchive
    {
        public int CpId { get; set; }

        public string Account { get; set; }

        public string Name { get; set; }

        public string SimNum { get; set; }

        public Nullable<int> iDtmfCode { get; set; }

        public string SerialNumber { get; set; }

        /// <summary>
        /// Each software version part is text, so an ordinal string comparison puts "10" before
        /// "9"; convert the parts to numbers before ordering versions.
        /// </summary>
        public string MajorSoftwareVersion { get; set; }

        public string MinorSoftwareVersion { get; set; }

        public string MicroSoftwareVersion { get; set; }

        public string SerialNumberCustomer { get; set; }

        public Nullable<int> ServiceTypeId { get; set; }

        public Nullable<bool> HasPets { get; set; }

        public bool SupportTimeZone { get; set; }

        public Nullable<int> PcbRevision { get; set; }

        public string BomRevision { get; set; }

        public bool ImprovedAudioCodec { get; set; }

        public bool SupportsNewRFPowerAmplifier { get; set; }

        public bool SupportsNewBQPowerSupply { get; set; }

        public Nullable<int> RadioFrequency { get; set; }

        public Nullable<int> ProductionLine { get; set; }

        public Nullable<int> ProductionWeek { get; set; }

        public Nullable<int> ProductionYear { get; set; }

        public bool SupportDeviceSync { get; set; }

        public bool SupportEpa { get; set; }

        public bool AllowEmergencyPhoneModifications { get; set; }

        public long RowId { get; set; }

        public Nullable<int> HardwareA2DVersion { get; set; }

        public Nullable<int> HardwareDigitalRevision { get; set; }

        public Nullable<int> ControlPanelServicePackageId { get; set; }
    }
}
