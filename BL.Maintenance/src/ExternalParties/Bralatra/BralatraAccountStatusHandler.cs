/*
 * Declares an IBralatraAccountStatusHandler implementation with no members, fields or constructor
 * of its own, adding no behaviour.
 */
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Bralatra;
using ElraRa.Infrastructure.Logging;
using ElraRa.ServiceBroker.Infrastructure.Orchestration.Aspects.Logging;

namespace BL.Maintenance.ExternalParties.Bralatra;

public class BralatraAccountStatusHandler: IBralatraAccountStatusHandler
{
}
