/*
 * Reads and updates a panel user's row in the CpUsrTbl table, matched by iCpId against the panel
 * id. Each method opens and disposes its own context, so calls share no state beyond the database.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.SqlServer;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.User;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.DataAccess.ADLApiDA
{
    public partial class AdlUserDataAccess : BaseDataAccess, IADLUserDataAccess
    {
        public void UpdatePatternLockedDate(int panelId)
        {
            using (var ctx = new HC_DBEntities())
            {
                var cpUserTbl = ctx.CpUsrTbl.FirstOrDefault(o => o.iCpId == panelId);

                // An unknown panel id is a silent no-op: nothing is written and no error is
                // raised.
                if (cpUserTbl != null)
                {
                    // One timestamp feeds both fields, so on the first lock the first and last
                    // dates are equal.
                    var utcNow = _dateTimeProviderDataAccess.GetDbUtcTime();
                    cpUserTbl.LastPatternLockDate = utcNow;
                    // Only the first lock fills this field; later locks update only the last date.
                    if (!cpUserTbl.FirstPatternLockDate.HasValue)
                    {
                        cpUserTbl.FirstPatternLockDate = utcNow;
                    }
                    ctx.SaveChanges();
                }
            }
        }

        public int GetPanelUserSensitivity(int panelId)
        {
            using (var ctx = new HC_DBEntities())
            {
                var cpUserTbl = ctx.CpUsrTbl.FirstOrDefault(o => o.iCpId == panelId);

                if (cpUserTbl == null)
                {
                    // A missing user and a null sensitivity both return 0, so callers cannot tell
                    // them apart.
                    return 0;
                }

                return cpUserTbl.iSnstvt.HasValue ? cpUserTbl.iSnstvt.Value : 0;
            }
        }
    }
}
