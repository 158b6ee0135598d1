/*
 * Reads a device's hourly step rows between two daily hours, and saves step counts.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel;

public interface IResidentHourlyStepRecordDataAccess
{
    List<IResidentHourlyStep> GetResidentHours(int panelId, DateTime fromDailyHour, DateTime tillDailyHour, int deviceNumber, int? deviceFamily);
    void SaveStepCounts(List<IResidentHourlyStep> records);
}
