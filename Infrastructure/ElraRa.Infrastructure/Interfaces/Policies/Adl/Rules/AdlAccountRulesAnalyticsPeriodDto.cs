/*
 * A flat period for the analytics DTO: numeric and external ids, name, start and end times, and
 * the 24-hour flag.
 */
namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;

public class AdlAccountRulesAnalyticsPeriodDto
{
    public int PeriodId { get; set; }

    public Guid ExternalId { get; set; }

    public string Name { get; set; }

    public DateTime StartTime { get; set; }

    public DateTime EndTime { get; set; }

    public bool Is24Hours { get; set; }
}
