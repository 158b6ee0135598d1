/*
 * A panel's account, vendor and subscriber ids; SubscriberIds has no initializer, so it is null
 * until set.
 */
namespace ElraRa.Infrastructure.Interfaces.EventUploader
{
    public class PanelSubscriberRegistration
    {
        public int PanelId { get; set; }

        public string Account { get; set; }

        public int VendorId { get; set; }

        public List<int> SubscriberIds { get; set; }
    }
}
