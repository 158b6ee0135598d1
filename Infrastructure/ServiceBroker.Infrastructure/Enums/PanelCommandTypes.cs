/*
 * Panel command kinds; ModifyPanelTimeZoneData is the only member.
 */
namespace ServiceBroker.Infrastructure.Enums
{
    public enum PanelCommandTypes
    {
        ModifyPanelTimeZoneData
    }
}
