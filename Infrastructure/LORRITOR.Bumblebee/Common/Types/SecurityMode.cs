namespace LORRITOR.Bumblebee.Common.Types
{
    public enum SecurityMode
    {
    }
}
