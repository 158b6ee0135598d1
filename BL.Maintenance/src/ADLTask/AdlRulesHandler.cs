using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Maintenance.ADLTask
{
    public class AdlRulesHandler : IAdlRulesHandler
    {
        /// <summary>
        /// Saves the panel's current rules again, as a new configuration set (a panel id of 0 is looked up by account).
        /// The rules data access is resolved when used.
        /// </summary>
        public void SaveRulesForAccount(string accountIdentifier, int panelId)
        {
            var adlRulesDataAccess = IocManager.Instance.Resolve<IAdlRulesDataAccess>();
            adlRulesDataAccess.SaveRules(adlRulesDataAccess.GetRules(accountIdentifier, panelId));
        }
    }
}
