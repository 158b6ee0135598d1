/*
 * How the closing of events was concluded: by end user, operator or subsequent event.
 */
namespace ElraRa.Infrastructure.Entites.Alerts;

public enum CloseEventHandlingConclusionTypeEnum
{
    ENDUSER_VALIDATED,
    ENDUSER_PROBLEM_HANDLED,
    OPERATOR_VALIDATED,
    OPERATOR_PROBLEM_HANDLED,
    SUBSEQUENT_EVENT,
}
