namespace LORRITOR.Bumblebee.Common.Types
{
    public enum PhotoVideoRequestType
    {
    }
}
