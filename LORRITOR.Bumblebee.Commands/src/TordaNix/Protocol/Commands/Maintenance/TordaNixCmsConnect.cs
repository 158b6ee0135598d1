/*
 * Abstract connect command under code "CO" carrying a timeout, a port and an address string. Two
 * further fields, an address-type flag and a length, are derived from Address on each read rather
 * than stored. All five are formatted in slots 1 to 5.
 */
using System;
using System.Net;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.Maintenance
{
	[Serializable]
	public abstract class TordaNixCmsConnect : TordaNixCommand
	{
		protected internal TordaNixCmsConnect(String accessCode, String address, int port, int timeout)
			: base(accessCode)
		{
			Port = port;
			Address = address;
			Timeout = timeout;
		}

		public override string CommandCode
		{
			get { return "CO"; }
		}

		[NumberArgumentFormatter(1, 3)]
		[RangeIntegerValidator(1, 999)]
		public int Timeout { get; protected set; }

		[NumberArgumentFormatter(2, 5)]
		[RangeIntegerValidator(1, 65535)]
		public int Port { get; protected set; }

		[NumberArgumentFormatter(3, 1)]
		[EnumValueValidator(typeof (AddressType))]
		public int AddressType
		{
			get
			{
				IPAddress ipAddress;
				return IPAddress.TryParse(string.IsNullOrEmpty(Address) ? Address : Address.Trim(), out ipAddress)
					? 1
					: 0;
			}
		}

		[NumberArgumentFormatter(4, 2)]
		[RangeIntegerValidator(4, 50)]
		public int AddressLength
		{
			get { return (Address ?? String.Empty).Length; }
		}

		[StringArgumentFormatter(5, 50)]
		[IpAddressStringValidator(50)]
		public string Address { get; protected set; }
	}
}
