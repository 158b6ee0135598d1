/*
 * Holds one account's data as plain get/set properties behind the IAccount interface. The only
 * logic is in the constructor, which fills Status from the application's IoC container. Every
 * property opts out of PostSharp logging.
 */
using PostSharp.Patterns.Diagnostics;

using ElraRa.Infrastructure.Interfaces.Api;

namespace BL.Maintenance.ADLAccounts
{
    public class Account : IAccount
    {
        public Account()
        {
            // Each new Account gets its Status from IocManager.Instance instead of a null default,
            // so an IAccountStatus registration must exist in the container before any Account is
            // constructed.
            Status = ElraRa.Infrastructure.Infrastructure.Ioc.IocManager.Instance.Resolve<IAccountStatus>();
        }

        private int id;
        /// <summary>
        /// AttributeExclude removes PostSharp's Log aspect from this property, so reads and writes
        /// are not traced; every property below repeats this.
        /// </summary>
        [Log(AttributeExclude = true)]
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        private string accountNumber;
        [Log(AttributeExclude = true)]
        public string AccountNumber
        {
            get { return accountNumber; }
            set { accountNumber = value; }
        }


        private int vendorId;
        [Log(AttributeExclude = true)]
        public int VendorId
        {
            get { return vendorId; }
            set { vendorId = value; }
        }

        private IAccountStatus status;
        /// <summary>
        /// Assigning Status replaces the container-resolved instance that the constructor set.
        /// </summary>
        [Log(AttributeExclude = true)]
        public IAccountStatus Status
        {
            get { return status; }
            set { status = value; }
        }

        private int servicePackageId;
        [Log(AttributeExclude = true)]
        public int ServicePackageId
        {
            get { return servicePackageId; }
            set { servicePackageId = value; }
        }

        private string servicePackageCode;
        [Log(AttributeExclude = true)]
        public string ServicePackageCode
        {
            get { return servicePackageCode; }
            set { servicePackageCode = value; }
        }

        private bool hasPets;
        [Log(AttributeExclude = true)]
        public bool HasPets
        {
            get { return hasPets; }
            set { hasPets = value; }
        }

        private string notes;
        [Log(AttributeExclude = true)]
        public string Notes
        {
            get { return notes; }
            set { notes = value; }
        }

        private string serviceProviderAccountNumber;
        [Log(AttributeExclude = true)]
        public string ServiceProviderAccountNumber
        {
            get { return serviceProviderAccountNumber; }
            set { serviceProviderAccountNumber = value; }
        }

        private bool enableActiveService;
        [Log(AttributeExclude = true)]
        public bool EnableActiveService
        {
            get { return enableActiveService; }
            set { enableActiveService = value; }
        }

        /// <summary>
        /// Being nullable, this keeps "no value" (null) apart from an explicit 0 hours.
        /// </summary>
        private int? complianceNotificationInHours;
        [Log(AttributeExclude = true)]
        public int? ComplianceNotificationInHours
        {
            get { return complianceNotificationInHours; }
            set { complianceNotificationInHours = value; }
        }

        /// <summary>
        /// Null here is a third state, distinct from an explicit false.
        /// </summary>
        private bool? complianceNotificationEnabled;
        [Log(AttributeExclude = true)]
        public bool? ComplianceNotificationEnabled
        {
            get { return complianceNotificationEnabled; }
            set { complianceNotificationEnabled = value; }
        }
    }
}
