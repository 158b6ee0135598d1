/*
 * Command under code "E5" carrying a listener protocol and a listening time.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.SpecialCommands
{
	[Serializable]
	public class TordaNixEnterIPListening : TordaNixCommand
	{
		protected internal TordaNixEnterIPListening(String accessCode, int listeningTime, ListenerType listeningProtocol)
			: base(accessCode)
		{
			ListeningTime = listeningTime;
			ListeningProtocol = listeningProtocol;
		}

		/// <summary>
		/// The constructor takes the time first, but the formatter slots put the protocol at 1 and
		/// the time at 2; the slot numbers decide the order, not the parameter order.
		/// </summary>
		[EnumArgumentFormatter(1, 1, typeof (ListenerType))]
		public ListenerType ListeningProtocol { get; protected set; }

		/// <summary>
		/// Accepts 0–9999, which fits the formatter width of 4.
		/// </summary>
		[NumberArgumentFormatter(2, 4)]
		[RangeIntegerValidator(0, 9999)]
		public int ListeningTime { get; protected set; }

		public override string CommandCode
		{
			get { return "E5"; }
		}
	}
}
