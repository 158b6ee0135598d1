// Stands in for the Inetlab.SMPP package: the enums BL.Smpp names (SMPP 3.4 values where the protocol fixes them).
namespace Inetlab.SMPP.Common
{
    public enum CommandStatus : uint
    {
        ESME_ROK = 0x00,
        ESME_RINVCMDID = 0x03
    }

    public enum ConnectionStatus
    {
        Closed,
        Open,
        Bound
    }

    public enum ConnectionMode
    {
        Transmitter
    }

    public enum AddressTON
    {
    }

    public enum AddressNPI
    {
    }

    public enum DataCodings
    {
        Latin1 = 0x03,
        UCS2 = 0x08
    }
}
