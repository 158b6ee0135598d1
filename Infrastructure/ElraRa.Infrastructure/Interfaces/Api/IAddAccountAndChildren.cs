/*
 * Bundles an account's details with lists of its panels, users and devices, plus EULA acceptance
 * data.
 */
using ElraRa.Infrastructure.Interfaces.Eula;

namespace ElraRa.Infrastructure.Interfaces.Api
{
    public interface IAddAccountAndChildren
    {
        IAccount AccountDetails { get; set; }
        List<IAccountPanel> Panels { get; set; }
        List<IAccountUser> Users { get; set; }
        List<IAccountDevice> Devices { get; set; }
        IEulaAcceptanceData EulaAcceptanceData { get; set; }
    }
}
