/*
 * Batch file panel command codes; no members are declared.
 */
namespace ElraRa.Infrastructure.Enums
{
    public enum BatchFilePanelCommandCodesEnum
    {
    }
}
