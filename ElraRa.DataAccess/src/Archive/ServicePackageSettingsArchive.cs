/*
 * Holds one setting value as text, keyed by ServicePackageId, SettingTypeId and AccountId, with
 * creation and update times; callers parse Value themselves.
 */
using System;

namespace ElraRa.DataAccess.Archive
{
    public class ServicePackageSettingsArchive
    {
        public int Id { get; set; }

        public int ServicePackageId { get; set; }

        public int SettingTypeId { get; set; }

        public int AccountId { get; set; }

        public string Value { get; set; }

        public System.DateTime CreatedUtc { get; set; }

        public System.DateTime UpdatedUtc { get; set; }

        public long RowId { get; set; }
    }
}
