/*
 * Search-field module type enum declared with no named members.
 */
namespace ElraRa.Infrastructure.Enums
{
    public enum PanelCommunicationModuleTypeForSearchFields
    {
    }
}
