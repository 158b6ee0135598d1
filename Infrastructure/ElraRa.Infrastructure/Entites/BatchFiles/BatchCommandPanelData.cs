/*
 * One panel's entry in a batch command: its batch status, creation and update times, retry count
 * against a maximum, description and vendor.
 */
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Interfaces.Panel;

namespace ElraRa.Infrastructure.Entites.BatchFiles
{
    public class BatchCommandPanelData : IBatchCommandPanelData
    {
        public int PanelId { get; set; }

        public BatchPanelStatus BatchPanelStatus { get; set; }

        public DateTime CreatedDate { get; set; }

        public DateTime UpdatedDate { get; set; }

        public string AccountNumber { get; set; }

        /// <summary>
        /// RetryCount and MaxRetryCount are stored apart; nothing here keeps one below the other.
        /// </summary>
        public int RetryCount { get; set; }

        public int MaxRetryCount { get; set; }

        public string Description { get; set; }

        public int VendorId { get; set; }

        public string VendorName { get; set; }
    }
}
