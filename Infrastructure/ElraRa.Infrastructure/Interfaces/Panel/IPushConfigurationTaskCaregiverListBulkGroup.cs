/*
 * A range of caregiver ids for one process within a push configuration task.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IPushConfigurationTaskCaregiverListBulkGroup
    {
        Guid TaskId { get; set; }
        int StartCaregiverId { get; set; }
        int EndCaregiverId { get; set; }
        int ProcessId { get; set; }
    }
}
