/*
 * Abstract get-door-lock-status command under code "55". Its only argument is the DeviceId that
 * each subclass implements.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.HomeAutomation
{
	[Serializable]
	public abstract class TordaNixGetDoorLockDeviceStatus : TordaNixCommand
	{
		protected internal TordaNixGetDoorLockDeviceStatus(String accessCode) : base(accessCode)
		{
		}

		public override string CommandCode
		{
			get { return "55"; }
		}

		public abstract int DeviceId { get; protected set; }
	}
}
