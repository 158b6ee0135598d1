/*
 * PosaOnly, the only package, is zero.
 */
namespace LORRITOR.Zeus.Core.Model.Enums
{
    public enum PanelServicePackages
    {
        PosaOnly
    }
}
