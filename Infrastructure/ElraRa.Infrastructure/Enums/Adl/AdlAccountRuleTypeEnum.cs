namespace ElraRa.Infrastructure.Enums.Adl;

/// <summary>Analytic rule types; the values are the iAlertType codes the analytic rules query selects.</summary>
public enum AdlAccountRuleTypeEnum
{
    LowActLimit = 1,
    MotionInZone = 2,
    NoMotionAfterSitBed = 4,
}
