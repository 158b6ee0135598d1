/*
 * SYSANO form of the inactivity-and-chime command. It adds a device number to the three on/off
 * states held by the base, and implements the abstract DeviceId there.
 */
using System;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.Configuration;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.Configuration
{
	[Serializable]
	public class SYSANOInactivityAndChime : TordaNixInactivityAndChime
	{
		protected internal SYSANOInactivityAndChime(String accessCode, OnOffType inactivityState, OnOffType chimeState,
			OnOffType controlState, int deviceId) : base(accessCode, inactivityState, chimeState, controlState)
		{
			DeviceId = deviceId;
		}

		/// <summary>
		/// Slot 1 is used here because the base's InactivityState, ChimeState and ControlState take
		/// slots 2, 3 and 4. Sealing stops further subclasses from moving it.
		/// </summary>
		[NumberArgumentFormatter(1, 2)]
		[RangeIntegerValidator(0, 99)]
		public sealed override int DeviceId { get; protected set; }
	}
}
