namespace LORRITOR.Bumblebee.Common.Types
{
    public enum ProgramActionType
    {
    }
}
