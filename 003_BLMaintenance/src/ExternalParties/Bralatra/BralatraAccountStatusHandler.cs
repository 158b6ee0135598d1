using ElraRa.LORRITOR.SoftwareRequest.Model.Facade.Data;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Enums.ExternalParty.Communication.Bralatra;
using ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Bralatra;
using ElraRa.Infrastructure.Interfaces.FacadeData.Enums;
using ElraRa.Infrastructure.Interfaces.FacadeData.Intefaces.SoftwareRequest;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Utilities.Git;
using ElraRa.ServiceBroker.Infrastructure.Orchestration.Aspects.Logging;

namespace BL.Maintenance.ExternalParties.Bralatra;

/// <summary>
/// This class declares no members of its own and relies only on what the implemented interface
/// requires.
/// </summary>
public class BralatraAccountStatusHandler: IBralatraAccountStatusHandler
{
}
