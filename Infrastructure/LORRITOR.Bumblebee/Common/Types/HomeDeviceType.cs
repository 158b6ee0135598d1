namespace LORRITOR.Bumblebee.Common.Types
{
    public enum HomeDeviceType
    {
    }
}
