/*
 * One argument a panel batch command accepts: id, GUID, name and argument code, whether it is
 * mandatory, a description, an optional string length and minimum and maximum values, its type, a
 * data source name and a list of allowed values.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public class DTOPanelCommandArgumentType
    {
        public int Id { get; set; }
        public Guid Guid { get; set; }
        public string Name { get; set; }
        public BatchFilePanelCommandArgumentCodesEnum CommandArgumentName { get; set; }
        public bool IsMandatory { get; set; }
        public string Description { get; set; }
        public int? StringLength { get; set; }
        public int? MinimalValue { get; set; }
        public int? MaximalValue { get; set; }
        public PanelCommandArgumentTypes Type { get; set; }
        public string DataSourceName { get; set; }
        public List<IPanelCommandArgumentListValueItem> Values { get; set; }
    }
}
