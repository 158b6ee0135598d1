namespace ElraRa.Infrastructure.Interfaces.Reports.ADLProDayStory;

public interface IAdlProDayStoryReportDataAccess
{
}
