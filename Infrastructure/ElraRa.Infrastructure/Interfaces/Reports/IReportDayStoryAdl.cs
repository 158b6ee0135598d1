namespace ElraRa.Infrastructure.Interfaces.Reports;

public interface IReportDayStoryAdl
{
}
