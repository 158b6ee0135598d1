/*
 * One argument of a batch file command: an argument code key, its string value and the argument's
 * guid.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IPanelBatchFileDataAttribute
    {
        BatchFilePanelCommandArgumentCodesEnum Key { get; set; }

        string Value { get; set; }

        Guid CommandArgumentGuid { get; set; }
    }
}
