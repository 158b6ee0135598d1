/*
 * Abstract get-RF-status command under code "54". Its only argument is the DeviceId supplied by
 * subclasses.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.HomeAutomation
{
	[Serializable]
	public abstract class TordaNixGetRFDeviceStatus : TordaNixCommand
	{
		protected internal TordaNixGetRFDeviceStatus(String accessCode) : base(accessCode)
		{
		}

		public override string CommandCode
		{
			get { return "54"; }
		}

		public abstract int DeviceId { get; protected set; }
	}
}
