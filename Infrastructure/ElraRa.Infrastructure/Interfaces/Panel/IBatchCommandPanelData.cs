/*
 * One panel's row in a batch command: panel id and account, batch panel status, created and
 * updated dates, retry count and maximum, description, and vendor id and name.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IBatchCommandPanelData
    {
        int PanelId { get; set; }

        BatchPanelStatus BatchPanelStatus { get; set; }

        DateTime CreatedDate { get; set; }

        DateTime UpdatedDate { get; set; }

        string AccountNumber { get; set; }

        int RetryCount { get; set; }

        int MaxRetryCount { get; set; }

        string Description { get; set; }

        int VendorId { get; set; }

        string VendorName { get; set; }
    }
}
