/*
 * Holds two compliance notification settings, both as plain strings that are never parsed or
 * validated here.
 */
using ElraRa.Infrastructure.Interfaces.Api;

namespace BL.Maintenance.ADLAccounts
{
    public class AccountComplianceNotification : IAccountComplianceNotification
    {
        public string ComplianceInHours
        {
            get; 
            set;
        }
        public string ComplianceEnabled
        {
            get; 
            set;
        }   
    }
}
