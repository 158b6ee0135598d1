/*
 * CSR, the only level, is zero.
 */
namespace LORRITOR.Zeus.Core.Model.Enum
{
    public enum SecurityLevel
    {
        CSR
    }
}
