namespace LORRITOR.Bumblebee.Common.Types
{
    public enum PanelType
    {
        PANELTYPE_NONE
    }
}
