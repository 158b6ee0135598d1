/*
 * Holds activity process job items together with the database server's UTC time, which is the
 * clock used to measure how long unfinished jobs have run. Filtering copies matching items into a
 * new collection resolved from the IoC container and carries the same server time over.
 */
using System.Text;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Panel;

namespace BL.Maintenance.ActivityProcess;

public class ActivityProcessJobCollection : List<IActivityProcessJobItem>, IActivityProcessJobCollection
{
    public DateTime DbServerUtc { get; set; }
    
    public IActivityProcessJobCollection GetTasksRunningLongerThan(int minutesInterval)
    {
        var items = this
            .Where(o => o.FinishedTime == null && GetJobRunningDuration(o.CreatedTime) > minutesInterval)
            .ToList();
        
        return CreateFrom(items);
    }
    
    private int GetJobRunningDuration(DateTime createdDate)
    {
        var res = (DbServerUtc - createdDate);
        // Rounds to the nearest minute, so 4.6 minutes counts as 5 and exceeds an interval of 4.
        return Convert.ToInt32(res.TotalMinutes);
    }
    
    public string ToDetailedString()
    {
        var items = this.OrderBy(o => o.ActivityProcessId)
            .ThenBy(o => o.CreatedTime)
            .ToList();
        
        var sb = new StringBuilder();
        sb.AppendLine($"Db Server Utc Time: {DbServerUtc.ToDisplayString()}");
        foreach (var item in items)
        {
            sb.AppendLine(item.ToString());
        }

        return sb.ToString();
    }

    private IActivityProcessJobCollection CreateFrom(List<IActivityProcessJobItem> items)
    {
        var result = IocManager.Instance.Resolve<IActivityProcessJobCollection>();
        // Copied so the result measures and reports against the same server time.
        result.DbServerUtc = DbServerUtc;
        foreach (var item in items)
        {
            result.Add(item);
        }
            
        return result;
    }
}
