/*
 * Abstract door-lock change command that only fixes the command code at "53". Status, Response and
 * DeviceId come from the shared home-automation base.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.HomeAutomation
{
	[Serializable]
	public abstract class TordaNixChangeDoorLockDeviceStatus : TordaNixBasicHomeAutomationCommand
	{
		protected internal TordaNixChangeDoorLockDeviceStatus(String accessCode, OnOffActivateType status,
			OffOnType response)
			: base(accessCode, status, response)
		{
		}

		public override string CommandCode
		{
			get { return "53"; }
		}
	}
}
