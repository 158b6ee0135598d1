namespace ElraRa.Infrastructure.Interfaces.Panel
{
    /// <summary>One bulk group of a push-configuration task: a range of caregiver ids for one process.</summary>
    public class PushConfigurationTaskCaregiverListBulkGroup : IPushConfigurationTaskCaregiverListBulkGroup
    {
        public Guid TaskId { get; set; }
        public int StartCaregiverId { get; set; }
        public int EndCaregiverId { get; set; }
        public int ProcessId { get; set; }
    }
}
