/*
 * Carries the criteria for a batch query as settable properties, with paging through Take and
 * Skip. HasPanelFilterParameters looks at the vendor, group, user and panel criteria and the three
 * range criteria. It reports whether any of them is non-empty, so callers can tell when panel data
 * is needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.DataAccess.BatchFileManagement
{
    public class BatchesFilter : IBatchesFilter
    {
        public Guid[] BatchIdsFilter { get; set; }

        public List<string> BatchStatusFilter { get; set; }

        public int[] VendorIdsList { get; set; }

        public int[] VendorGroupsList { get; set; }

        public int[] UserIdsList { get; set; }

        public int[] PanelIdsFilter { get; set; }

        /// <summary>
        /// Plain int, so an unset value reads as 0 rather than null.
        /// </summary>
        public int CreatedByUserIdFilter { get; set; }

        public IDateRangeFilter DateRangeFilter { get; set; }

        public List<IRangeFilter> AccountRanges { get; set; }

        public List<IRangeFilter> SerialNumberRanges { get; set; }

        public List<IRangeFilter> MobilePhoneNumberRanges { get; set; }

        public int? Take { get; set; }

        public int? Skip { get; set; }

        /// <summary>
        /// Only the three range lists start out empty; the arrays, the status list and
        /// DateRangeFilter stay null until assigned.
        /// </summary>
        public BatchesFilter()
        {
            this.AccountRanges = new List<IRangeFilter>();
            this.SerialNumberRanges = new List<IRangeFilter>();
            this.MobilePhoneNumberRanges = new List<IRangeFilter>();
        }

        /// <summary>
        /// Determines whether there is any filter parameters which requires panel table .
        /// </summary>
        public bool HasPanelFilterParameters()
        {
            // Null and empty count the same, and the first non-empty criterion returns true. Batch
            // ids, statuses, creator, dates and paging are never checked. Example: VendorIdsList
            // empty and one entry in AccountRanges gives true.
            if (this.VendorIdsList != null && this.VendorIdsList.Any())
                return true;

            if (this.VendorGroupsList != null && this.VendorGroupsList.Any())
                return true;

            if (this.UserIdsList != null && this.UserIdsList.Any())
                return true;

            if (this.PanelIdsFilter != null && this.PanelIdsFilter.Any())
                return true;

            if (this.MobilePhoneNumberRanges != null && this.MobilePhoneNumberRanges.Any())
                return true;

            if (this.SerialNumberRanges != null && this.SerialNumberRanges.Any())
                return true;
            
            if (this.AccountRanges != null && this.AccountRanges.Any())
                return true;

            return false;
        }
    }
}
