/*
 * Wraps one compliance notification settings object as the user alert's only data.
 */
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Infrastructure.Ioc;

namespace BL.Maintenance.ADLAccounts
{
    public class AccountUserAlert : IAccountUserAlert
    {
        public AccountUserAlert()
        {
            // This is resolved during construction, so the IoC container needs this registration
            // before any instance is created.
            this.ComplianceNotification = IocManager.Instance.Resolve<IAccountComplianceNotification>();
        }

        public IAccountComplianceNotification ComplianceNotification {
            get;
            set;
        }
	}
}
