/*
 * Batch file panel command argument codes; no members are declared.
 */
namespace ElraRa.Infrastructure.Enums
{
    public enum BatchFilePanelCommandArgumentCodesEnum
    {
    }
}
