/*
 * Turns a DataRow into UserPanelInfo through DataRowMapper.Map; GetPanelInfoByUserEmail returns a
 * list of these.
 */
using System.Data;
using ElraRa.Infrastructure.Entites;

namespace ElraRa.Infrastructure.Panels
{
    public class UserPanelInfo
    {
        public static UserPanelInfo GetUserPanelInfoFromDataRow(DataRow row) => DataRowMapper.Map<UserPanelInfo>(row);
    }
}
