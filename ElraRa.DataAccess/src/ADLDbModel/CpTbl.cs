/*
 * Models a control panel row with its identity, hardware and software details, production data,
 * reporting intervals and communication settings. It also has navigation properties to its service
 * package, its user settings row and thirteen collections of related rows. The constructor fills
 * every one of those collections with an empty HashSet, so code can add related rows to a new
 * panel without checking for null. Most optional columns are nullable. A few flags and counters,
 * such as SupportTimeZone, OfflineThreshold and DeviceType, are plain value types that read as
 * false or zero when never set.
 */
using System;
using System.Collections.Generic;


namespace ElraRa.DataAccess.ADLDbModel {
    /// <summary>
    ///     Represents all the control panels and all the information associated with it.
    /// </summary>
    public class CpTbl {
        /// <summary>
        /// Because every collection starts empty, a newly built panel reports zero related rows
        /// instead of null.
        /// </summary>
        public CpTbl() {
            AccountUsers = new HashSet<AccountUsers>();
            BatchCommandPanels = new HashSet<BatchCommandPanels>();
            DataLostPeriods = new HashSet<DataLostPeriods>();
            DeviceHistory = new HashSet<DeviceHistory>();
            InstallationTbl = new HashSet<InstallationTbl>();
            InstallerVisitsTbl = new HashSet<InstallerVisitsTbl>();
            LogEvents = new HashSet<LogEvents>();
            OutOfHomeRecords = new HashSet<OutOfHomeRecords>();
            PanelAttributes = new HashSet<PanelAttributes>();
            PanelConfigSet = new HashSet<PanelConfigSet>();
            PanelFileHistory = new HashSet<PanelFileHistory>();
            PanelTimeZoneHistory = new HashSet<PanelTimeZoneHistory>();
            ResidentHourlyStepRecords = new HashSet<ResidentHourlyStepRecords>();
        }

        /// <summary>
        /// Integer key of the panel; other rows in this model refer to panels through integer ids
        /// such as CpUsrTbl.iCpId and DataLostPeriods.PanelId.
        /// </summary>
        public int CpId { get; set; }
        /// <summary>
        /// The string columns are marked nullable, so readers must handle a missing Account, Name
        /// or serial value.
        /// </summary>
        public string? Account { get; set; }
        public string? Name { get; set; }
        public string? SimNum { get; set; }
        public int? iDtmfCode { get; set; }
        public string? SerialNumber { get; set; }
        /// <summary>
        /// The three software version parts are separate strings, not numbers, so comparing
        /// versions requires parsing them first; for example "10" sorts before "9" as text.
        /// </summary>
        public string? MajorSoftwareVersion { get; set; }
        public string? MinorSoftwareVersion { get; set; }
        public string? MicroSoftwareVersion { get; set; }
        public string? SerialNumberCustomer { get; set; }
        public bool? HasPets { get; set; }
        /// <summary>
        /// Non-nullable flags like this one read as false when never set, unlike the bool? columns,
        /// where null stays distinct from false.
        /// </summary>
        public bool SupportTimeZone { get; set; }
        public int? PcbRevision { get; set; }
        public string? BomRevision { get; set; }
        public bool ImprovedAudioCodec { get; set; }
        public bool SupportsNewRFPowerAmplifier { get; set; }
        public bool SupportsNewBQPowerSupply { get; set; }
        public int? RadioFrequency { get; set; }
        public int? ProductionLine { get; set; }
        public int? ProductionWeek { get; set; }
        public int? ProductionYear { get; set; }
        public bool SupportDeviceSync { get; set; }
        public bool? SupportEpa { get; set; }
        public bool AllowEmergencyPhoneModifications { get; set; }
        public string? ArchivedAccount { get; set; }
        /// <summary>
        /// Deleted is a nullable timestamp rather than a flag; null means no deletion time is set.
        /// </summary>
        public DateTime? Deleted { get; set; }
        public DateTime? LastActivityFileReceivedUtc { get; set; }
        public int? ActivityReportInterval { get; set; }
        public int? NoActivityReportInterval { get; set; }
        /// <summary>
        /// The service package id is a required int while the ControlPanelServicePackage navigation
        /// below is nullable, so an instance that was never assigned carries zero here.
        /// </summary>
        public int ControlPanelServicePackageId { get; set; }
        public int? PeriodicTestPeriod { get; set; }
        public DateTime? LatestTzCommandSentUtc { get; set; }
        public int? LatestTzCommandCounter { get; set; }

        /// <summary>
        /// OfflineThreshold and DeviceType are not nullable and default to zero when unset.
        /// </summary>
        public int OfflineThreshold { get; set; }
        public int DeviceType { get; set; }
        public int? HardwareA2DVersion { get; set; }
        public int? HardwareDigitalRevision { get; set; }
        public bool? ClearPossibleFallFromSameActivityType { get; set; }
        /// <summary>
        /// BuildVersion, SubVersion and SubBuildVersion are nullable integers, unlike the string
        /// software version parts above.
        /// </summary>
        public int? BuildVersion { get; set; }
        public int? SubVersion { get; set; }
        public int? SubBuildVersion { get; set; }
        public bool? StunCellularActive { get; set; }
        public bool? StunEthernetActive { get; set; }
        public int? OnboardCommunicationModules { get; set; }
        public int? EnabledCommunicationModules { get; set; }
        public string? LandlineNumber { get; set; }

        /// <summary>
        /// Single related objects may be null, so check them before dereferencing.
        /// </summary>
        public virtual ControlPanelServicePackages? ControlPanelServicePackage { get; set; }
        public virtual CpUsrTbl? CpUsrTbl { get; set; }
        public virtual ICollection<AccountUsers> AccountUsers { get; set; }
        public virtual ICollection<BatchCommandPanels> BatchCommandPanels { get; set; }
        public virtual ICollection<DataLostPeriods> DataLostPeriods { get; set; }
        public virtual ICollection<DeviceHistory> DeviceHistory { get; set; }
        public virtual ICollection<InstallationTbl> InstallationTbl { get; set; }
        public virtual ICollection<InstallerVisitsTbl> InstallerVisitsTbl { get; set; }
        public virtual ICollection<LogEvents> LogEvents { get; set; }
        public virtual ICollection<OutOfHomeRecords> OutOfHomeRecords { get; set; }
        public virtual ICollection<PanelAttributes> PanelAttributes { get; set; }
        public virtual ICollection<PanelConfigSet> PanelConfigSet { get; set; }
        public virtual ICollection<PanelFileHistory> PanelFileHistory { get; set; }
        public virtual ICollection<PanelTimeZoneHistory> PanelTimeZoneHistory { get; set; }
        public virtual ICollection<ResidentHourlyStepRecords> ResidentHourlyStepRecords { get; set; }
    }
}
