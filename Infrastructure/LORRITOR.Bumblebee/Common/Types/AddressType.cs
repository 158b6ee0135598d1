namespace LORRITOR.Bumblebee.Common.Types
{
    public enum AddressType
    {
        NetworkName = 0,
        IpAddress = 1
    }
}
