/*
 * Abstract command under code "35" carrying three on/off flags: inactivity, chime and control.
 * Slot 1 is left free, and subclasses put DeviceId there, as the SYSANO form does.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.Configuration
{
	[Serializable]
	public abstract class TordaNixInactivityAndChime : TordaNixCommand
	{
		protected internal TordaNixInactivityAndChime(String accessCode, OnOffType inactivityState,
			OnOffType chimeState, OnOffType controlState)
			: base(accessCode)
		{
			InactivityState = inactivityState;
			ChimeState = chimeState;
			ControlState = controlState;
		}

		public override string CommandCode
		{
			get { return "35"; }
		}

		/// <summary>
		/// The three states take slots 2 to 4 in constructor order; slot 1 belongs to the
		/// subclass's DeviceId.
		/// </summary>
		[EnumArgumentFormatter(2, 1, typeof (OnOffType))]
		public OnOffType InactivityState { get; protected set; }

		[EnumArgumentFormatter(3, 1, typeof (OnOffType))]
		public OnOffType ChimeState { get; protected set; }

		[EnumArgumentFormatter(4, 1, typeof (OnOffType))]
		public OnOffType ControlState { get; protected set; }

		/// <summary>
		/// Abstract, so every concrete form must supply the device number and its formatter.
		/// </summary>
		public abstract int DeviceId { get; protected set; }
	}
}
