/*
 * Reads and writes time zone data through short-lived HC_DBEntities contexts, each opened and
 * disposed inside a single method. It looks up time zones by OlsonId or id, and finds a panel's
 * time zone by panel id or panel account. It also manages the set of time zones stored for a
 * vendor, where one row carries IsDefault. Localized lists come from GetTimeZonesFiltered, which
 * takes a language, a fallback language and an optional list of ids. Vendor reads load the
 * VendorTimeZones rows first and mark the default on the result afterwards.
 */
using ElraRa.DataAccess.ADLHelpers;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.TimeZone;

namespace ElraRa.DataAccess.TimeZone
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ElraRa.Infrastructure.Interfaces.TimeZone;

    public partial class TimeZoneServiceDataAccess : ITimeZoneServiceDataAccess
    {
        public TimeZoneServiceDataAccess()
        {
        }

        /// <summary>
        /// Returns null when no CD_TimeZone row has this OlsonId; if several rows match, the first
        /// one the query returns wins.
        /// </summary>
        public int? GetTimeZoneIdByOlsonId(string timeZoneName)
        {
            using (var ctx = new HC_DBEntities())
            {
                var timeZone = ctx.CD_TimeZone.FirstOrDefault(o => o.OlsonId == timeZoneName);

                return timeZone?.Id;
            }
        }

        /// <summary>
        /// Returns null when no CD_TimeZone row has this id.
        /// </summary>
        public string GetOlsonIdByTimeZoneId(int timeZoneId)
        {
            using (var ctx = new HC_DBEntities())
            {
                var timeZone = ctx.CD_TimeZone.FirstOrDefault(o => o.Id == timeZoneId);

                return timeZone?.OlsonId;
            }
        }

        public int? GetPanelTimeZoneId(int panelId)
        {
            using (var ctx = new HC_DBEntities())
            {
                // Takes the TimeZoneId of the first CpUsrTbl row for the panel; with no matching
                // row, FirstOrDefault yields that column type's default value.
                var result = ctx.CpUsrTbl.Where(o => o.iCpId == panelId).Select(o => o.TimeZoneId).FirstOrDefault();
                return result;
            }               
        }

        public int? GetPanelTimeZoneIdByPanelAccount(int panelAccount)
        {
            using (var ctx = new HC_DBEntities())
            {
                // The account is compared as text, so panelAccount 1234 matches an Account of
                // "1234" but not "01234".
                var result = (from x in ctx.CpUsrTbl
                              join cp in ctx.CpTbl on x.iCpId equals cp.CpId
                              where cp.Account == panelAccount.ToString()
                              select x.TimeZoneId).FirstOrDefault();
                return result;
            }
        }

        public bool CheckTimeZoneForVendor(int vendorId, int timeZoneId)
        {
            using (var ctx = new HC_DBEntities())
            {
                // True only when the vendor has a VendorTimeZones row for exactly this time zone
                // id.
                var vendorTimeZone =
                    ctx.VendorTimeZones.Any(o => o.VendorId == vendorId && o.TimeZoneId == timeZoneId);

                return vendorTimeZone;
            }

        }

        /// <summary>
        /// The vendor rows are read into memory and the context is closed before
        /// GetTimeZonesFiltered runs; a vendor with no rows passes an empty id list, not the null
        /// that GetAllTimeZones passes.
        /// </summary>
        public List<TimeZoneDto> GetTimeZonesForVendor(int vendorId, int languageId = 1, int defaultLanguageId  = 1)
        {
            var vendorTimeZones = new List<VendorTimeZones>();
            using (var ctx = new HC_DBEntities())
            {
                vendorTimeZones = ctx.VendorTimeZones.Where(o => o.VendorId == vendorId).ToList();
            }

            var timeZoneIds = vendorTimeZones.Select(v => v.TimeZoneId).ToList();

            var result = this.GetTimeZonesFiltered(languageId, defaultLanguageId, timeZoneIds);

            int? defaultTimeZoneId = null;
            // Only the first IsDefault row is used, and if its time zone is missing from the
            // filtered result, no entry is flagged.
            if (vendorTimeZones.Any(o => o.IsDefault))
            {
                defaultTimeZoneId = vendorTimeZones.Where(o => o.IsDefault).Select(o => o.TimeZoneId).FirstOrDefault();
                var timeZoneDto = result.FirstOrDefault(o => o.Id == defaultTimeZoneId.Value);
                if (timeZoneDto!= null)
                {
                    timeZoneDto.IsDefault = true;
                }
                
            }

            return result;
        }

        /// <summary>
        /// Returns without any change for an empty list or an unknown vendor; stored rows whose ids
        /// are absent from timeZones stay in the table, and only their IsDefault flag can change.
        /// </summary>
        public void AddOrUpdateTimeZonesForVendor(int vendorId, List<TimeZoneDto> timeZones)
        {
            if (!timeZones.Any())
            {
                return;
            }

            using (var ctx = new HC_DBEntities())
            {
                var vendor = ctx.VendorTbl.FirstOrDefault(o => o.VendorId == vendorId);
                if (vendor == null)
                {
                    return;
                }

                // For input [A, B(IsDefault)] the default is B; for [A, B] with no flag set, it
                // falls back to A.
                var defaultTimeZone = timeZones.FirstOrDefault(o => o.IsDefault) ?? timeZones.First();

                var dbTimeZones = ctx.VendorTimeZones.Where(o => o.VendorId == vendorId).ToList();

                // Clears the flag on every stored row other than the chosen default, so the old
                // default is demoted first.
                foreach (var deleted in dbTimeZones.Where(o => o.IsDefault && o.TimeZoneId != defaultTimeZone.Id))
                {
                    deleted.IsDefault = false;
                }

                // Promotes an already stored row when the chosen default is among the existing
                // rows.
                foreach (var added in dbTimeZones.Where(o => !o.IsDefault && o.TimeZoneId == defaultTimeZone.Id))
                {
                    added.IsDefault = true;
                }

                // The predicate is re-evaluated against dbTimeZones after each Add, so an id
                // repeated in timeZones yields only one new row.
                foreach (var added in timeZones.Where(o => !dbTimeZones.Select(x => x.TimeZoneId).Contains(o.Id)))
                {
                    var newAdded = new VendorTimeZones
                    {
                        VendorId = vendorId,
                        IsDefault = added.Id == defaultTimeZone.Id,
                        TimeZoneId = added.Id
                    };

                    dbTimeZones.Add(newAdded);
                }

                foreach (var timeZone in dbTimeZones)
                {                    
                    // Both the existing and the new rows go through AddOrUpdate; nothing is
                    // written until SaveChanges.
                    ctx.VendorTimeZones.AddOrUpdate(timeZone);
                }

                ctx.SaveChanges();
            }
        }

        /// <summary>
        /// Returns null when the vendor has no default row; otherwise returns the first filtered
        /// entry, which can itself be null.
        /// </summary>
        public TimeZoneDto GetDefaultTimeZoneForVendor(int vendorId,  int languageId = 1, int defaultLanguageId = 1)
        {
            VendorTimeZones defaultTimeZone;
            using (var ctx = new HC_DBEntities())
            {
                defaultTimeZone = ctx.VendorTimeZones.FirstOrDefault(o => o.VendorId == vendorId && o.IsDefault);
            }

            if (defaultTimeZone!= null)
            {
                return this.GetTimeZonesFiltered(languageId, defaultLanguageId, new List<int>{defaultTimeZone.TimeZoneId}).FirstOrDefault();
            }

            return null;
        }

        public List<TimeZoneDto> GetAllTimeZones(int languageId = 1, int defaultLanguageId = 1)
        {
            // A null id list is passed here in place of a list of ids.
            return this.GetTimeZonesFiltered(languageId, defaultLanguageId, null);
        }
    }
}
