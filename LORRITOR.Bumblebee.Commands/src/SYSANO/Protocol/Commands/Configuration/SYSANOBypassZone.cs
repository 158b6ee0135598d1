/*
 * SYSANO form of the bypass-zone command. It adds a device number to the access code and hours
 * that the base holds, and fills the abstract DeviceId the base declares.
 */
using System;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.Configuration;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.Configuration
{
	[Serializable]
	public class SYSANOBypassZone : TordaNixBypassZone
	{
		protected internal SYSANOBypassZone(String accessCode, int hours, int deviceId) : base(accessCode, hours)
		{
			DeviceId = deviceId;
		}

		/// <summary>
		/// Hours in the base takes formatter slot 1, so the device number takes slot 2; the 0–99
		/// range has at most two digits, matching the formatter's width argument.
		/// </summary>
		[NumberArgumentFormatter(2, 2)]
		[RangeIntegerValidator(0, 99)]
		public sealed override int DeviceId { get; protected set; }
	}
}
