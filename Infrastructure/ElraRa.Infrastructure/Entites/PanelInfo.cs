/*
 * Panel id, site, name, DTMF code and protocol type, mapped from a row by column name.
 */
using System.Data;
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Entites
{
    public class PanelInfo
    {
        public int Id { get; set; }
        public string SiteName { get; set; }
        public string Name { get; set; }
        public int? CmsDtmfCode { get; set; }
        /// <summary>
        /// Mapped from the column's number through Enum.ToObject.
        /// </summary>
        public ProtocolType PanelProtocolType { get; set; }

        public static PanelInfo GetPanelInfoFromDataRow(DataRow row) => DataRowMapper.Map<PanelInfo>(row);
    }
}
