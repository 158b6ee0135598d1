/*
 * Filter criteria for selecting batches: batch ids and statuses, vendor, vendor group, user and
 * panel lists, a creating user, a date range, numeric ranges for account, serial and mobile phone
 * numbers, and paging through Take and Skip.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IBatchesFilter
    {
        Guid[] BatchIdsFilter { get; set; }

        List<string> BatchStatusFilter { get; set; }

        int[] VendorIdsList { get; set; }

        int[] VendorGroupsList { get; set; }

        int[] UserIdsList { get; set; }

        int[] PanelIdsFilter { get; set; }

        int CreatedByUserIdFilter { get; set; }

        IDateRangeFilter DateRangeFilter { get; set; }

        List<IRangeFilter> AccountRanges { get; set; }

        List<IRangeFilter> SerialNumberRanges { get; set; }

        List<IRangeFilter> MobilePhoneNumberRanges { get; set; }

        /// <summary>
        /// Take and Skip are nullable, so a caller can leave paging unset.
        /// </summary>
        int? Take { get; set; }

        int? Skip { get; set; }

        bool HasPanelFilterParameters();
    }
}
