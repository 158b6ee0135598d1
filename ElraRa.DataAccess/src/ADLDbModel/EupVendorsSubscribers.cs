namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// Represents vendors and subscribers.
    /// </summary>
    public class EupVendorsSubscribers
    {
        /// <summary>
        /// These are plain ids. Only the vendor side has a navigation property.
        /// </summary>
        public int Id { get; set; }
        public int VendorId { get; set; }
        public int SubscriberId { get; set; }

        /// <summary>
        /// Represents vendor.
        /// </summary>
        public virtual VendorTbl Vendor { get; set; }
    }
}
