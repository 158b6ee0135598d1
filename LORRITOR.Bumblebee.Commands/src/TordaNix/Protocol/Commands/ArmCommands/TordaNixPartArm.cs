/*
 * Partition arm command under code "12". Besides the access code, it carries one partition number.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.ArmCommands
{
	[Serializable]
	public class TordaNixPartArm : TordaNixCommand
	{
		protected internal TordaNixPartArm(String accessCode, int partition) : base(accessCode)
		{
			Partition = partition;
		}

		/// <summary>
		/// Accepts 0–99, which fits the formatter's width argument of 2.
		/// </summary>
		[NumberArgumentFormatter(1, 2)]
		[RangeIntegerValidator(0, 99)]
		public int Partition { get; protected set; }

		public override string CommandCode
		{
			get { return "12"; }
		}
	}
}
