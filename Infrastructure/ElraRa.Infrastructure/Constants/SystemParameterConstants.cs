/*
 * Holds one system parameter key constant, whose value is PanelVersion.
 */
namespace ElraRa.Infrastructure.Constants
{
    public static class SystemParameterConstants
    {
        public const string PanelVersionStepCountFirstKey = "PanelVersion";
    }
}
