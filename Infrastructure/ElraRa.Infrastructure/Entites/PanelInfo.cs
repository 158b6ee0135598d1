using System.Data;

namespace ElraRa.Infrastructure.Entites
{
    public class PanelInfo
    {
        public int Id { get; set; }
        public string SiteName { get; set; }

        public static PanelInfo GetPanelInfoFromDataRow(DataRow row) => DataRowMapper.Map<PanelInfo>(row);
    }
}
