/*
 * GetNotificationProfileFromDataRow returns a PanelType, mapped from the row by DataRowMapper.Map.
 */
using System.Data;
using ElraRa.Infrastructure.Entites;

namespace ElraRa.Infrastructure.JsonEntities
{
    public class PanelType
    {
        public static PanelType GetNotificationProfileFromDataRow(DataRow row) => DataRowMapper.Map<PanelType>(row);
    }
}
