/*
 * Panel data. Name, PanelUserId and DtmfCode may be null, while Id and PanelProtocolType are value
 * types that are always set.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Panels
{
    public class Panel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int? PanelUserId { get; set; }
        public int? DtmfCode { get; set; }
        public ProtocolType PanelProtocolType { get; set; }
    }
}
