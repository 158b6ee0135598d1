/*
 * Bundles one account with its panels, users, devices and EULA acceptance data in a mutable
 * container that callers fill through its settable properties.
 */
using System.Collections.Generic;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Eula;

namespace BL.Maintenance.ADLAccounts
{
	public class AddAccountAndChildren : IAddAccountAndChildren
	{
		#region Properties
		public AddAccountAndChildren()
		{
			// The account comes from the IoC container, so an IAccount implementation must be
			// registered before construction.
			AccountDetails = IocManager.Instance.Resolve<IAccount>();
			// Lists start empty so callers can add at once, though setters may replace them with
			// null.
			Panels = new List<IAccountPanel>();
			Users = new List<IAccountUser>();
			Devices = new List<IAccountDevice>();
		}
		private IAccount accountDetails;
		public IAccount AccountDetails { get { return accountDetails; } set { accountDetails = value; } }
		private List<IAccountPanel> panels;
		public List<IAccountPanel> Panels { get { return panels; } set { panels = value; } }
		private List<IAccountUser> users;
		public List<IAccountUser> Users { get { return users; } set { users = value; } }
		private List<IAccountDevice> devices;
		public List<IAccountDevice> Devices { get { return devices; } set { devices = value; } }

		/// <summary>
		/// The constructor leaves this null until a caller assigns it.
		/// </summary>
		private IEulaAcceptanceData eulaAcceptanceData;
		public IEulaAcceptanceData EulaAcceptanceData { get { return eulaAcceptanceData; } set { eulaAcceptanceData = value; } }
		#endregion
	}
}
