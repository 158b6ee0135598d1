/*
 * Plain property bag for IPanelBatchFileDataAttribute: an argument code key, a string value and
 * the argument's guid.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public class PanelBatchFileDataAttribute : IPanelBatchFileDataAttribute
    {
        public BatchFilePanelCommandArgumentCodesEnum Key { get; set; }
        public string Value { get; set; }
        public Guid CommandArgumentGuid { get; set; }
    }
}
