/*
 * Loads subscribers, one by id or all of them, and the lists of filters, transmitters and
 * formatters that subscribers reference by id.
 */
namespace ElraRa.Infrastructure.Communication.EventUploader
{
    public interface IEupDataAccess
    {
        EupSubscriberManagerDto GetSubscriberById(int id);
        List<EupSubscriberManagerDto> GetAllSubscribers();
        List<EupFilterDto> GetFilters();
        List<EupTransmitterDto> GetTransmitters();
        List<EupFormatterDto> GetFormatters();
    }
}
