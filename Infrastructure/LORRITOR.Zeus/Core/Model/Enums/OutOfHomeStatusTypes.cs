/*
 * Out-of-home statuses, numbered in declaration order from WentOutOfHome at zero.
 */
namespace LORRITOR.Zeus.Core.Model.Enums
{
    public enum OutOfHomeStatusTypes
    {
        WentOutOfHome,
        WentBackHomeFromOutOfHome,
        Closed,
        Restored
    }
}
