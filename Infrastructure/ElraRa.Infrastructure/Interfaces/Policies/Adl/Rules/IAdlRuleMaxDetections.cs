/*
 * A rule setting that carries a number-of-detections value.
 */
namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;

public interface IAdlRuleMaxDetections
{
    int NumOfDetectionsValue { get; set; }
}
