/*
 * Command under code "36" that sets the inactivity time in minutes as a single numeric argument.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.Configuration
{
	[Serializable]
	public class TordaNixInactivityTimeConfiguration : TordaNixCommand
	{
		protected internal TordaNixInactivityTimeConfiguration(String accessCode, int timeInMinutes): base(accessCode)
		{
			TimeInMinutes = timeInMinutes;
		}

		/// <summary>
		/// The 0–99999 range has at most five digits, matching the formatter's width argument of 5.
		/// </summary>
		[NumberArgumentFormatter(1, 5)]
		[RangeIntegerValidator(0, 99999)]
		public int TimeInMinutes { get; protected set; }

		public override string CommandCode
		{
			get { return "36"; }
		}
	}
}
