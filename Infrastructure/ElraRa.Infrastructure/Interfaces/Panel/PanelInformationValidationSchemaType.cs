/*
 * Plain implementation of IPanelInformationValidationSchemaType; JsonData is kept as a raw string.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public class PanelInformationValidationSchemaType : IPanelInformationValidationSchemaType
    {
        public int Id { get; set; }
        public Guid GuidKey { get; set; }
        public string JsonData { get; set; }
        public string Description { get; set; }
        public int CommunicationTypes { get; set; }
    }
}
