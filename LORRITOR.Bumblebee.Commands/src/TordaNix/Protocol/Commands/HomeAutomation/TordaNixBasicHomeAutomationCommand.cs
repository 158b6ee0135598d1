/*
 * Shared base for the home-automation change commands. It holds the Status and Response enums at
 * slots 1 and 2 and leaves DeviceId abstract, so subclasses place it at slot 3.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.HomeAutomation
{
	[Serializable]
	public abstract class TordaNixBasicHomeAutomationCommand : TordaNixCommand
	{
		/// <summary>
		/// Protected, not protected internal, so only subclasses can run it.
		/// </summary>
		protected TordaNixBasicHomeAutomationCommand(String accessCode, OnOffActivateType status, OffOnType response)
			: base(accessCode)
		{
			Response = response;
			Status = status;
		}

		[EnumArgumentFormatter(1, 1, typeof (OnOffActivateType))]
		public OnOffActivateType Status { get; protected set; }

		[EnumArgumentFormatter(2, 1, typeof (OffOnType))]
		public OffOnType Response { get; protected set; }

		/// <summary>
		/// Subclasses supply this; the SYSANO forms put it at slot 3 after Status and Response.
		/// </summary>
		public abstract int DeviceId { get; protected set; }
	}
}
