/*
 * Default alert switches and delivery channels for one vendor and role, optionally narrowed by
 * ServiceType and RoleSubType, tied to a ServicePackageId.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    public class AlertPreferencesDefaults
    {
        public int Id { get; set; }
        public int VendorId { get; set; }
        /// <summary>
        /// A null ServiceType or RoleSubType is a different value from 0; this class does not say
        /// what null selects.
        /// </summary>
        public int? ServiceType { get; set; }
        public int Role { get; set; }
        public int? RoleSubType { get; set; }
        /// <summary>
        /// Each bool switches one alert kind and defaults to false on a new instance, so an unset
        /// flag reads as off.
        /// </summary>
        public bool Sos { get; set; }
        public bool DoorOpen { get; set; }
        public bool NotAtHome { get; set; }
        public bool Presence { get; set; }
        public bool LowActivity { get; set; }
        public bool ExcessiveActivity { get; set; }
        public bool PossibleFall { get; set; }
        public bool AbnormalActivity { get; set; }
        public bool UnexpectedEntryExit { get; set; }
        public bool SmokeAlarm { get; set; }
        public bool WaterLeakageAlarm { get; set; }
        public bool ExtremeTemperature { get; set; }
        public bool Technical { get; set; }
        /// <summary>
        /// These four flags choose SMS or email for notifications and for reports, separately from
        /// which alerts are switched on.
        /// </summary>
        public bool SMSNotification { get; set; }
        public bool EmailNotification { get; set; }
        public bool SMSReport { get; set; }
        public bool EmailReport { get; set; }
        public int ServicePackageId { get; set; }
        /// <summary>
        /// Unlike the other flags this one is bool?, so it can be null as well as true or false.
        /// </summary>
        public bool? GetGasAlert { get; set; }

        /// <summary>
        /// Navigation to the vendor row for VendorId; it starts null despite the null! initializer.
        /// </summary>
        public virtual VendorTbl Vendor { get; set; } = null!;
    }
}
