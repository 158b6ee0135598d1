/*
 * A validation schema record: id, guid key, JSON data, description and an integer of communication
 * types.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IPanelInformationValidationSchemaType
    {
        int Id { get; set; }
        Guid GuidKey { get; set; }
        string JsonData { get; set; }
        string Description { get; set; }
        int CommunicationTypes { get; set; }
    }
}
