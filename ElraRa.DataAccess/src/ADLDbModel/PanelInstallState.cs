/*
 * Install status for an account: a status string and the time stamp it was recorded.
 */
using Microsoft.EntityFrameworkCore;

namespace ElraRa.DataAccess.ADLDbModel;

public class PanelInstallState
{
    public int Id { get; set; }
    public string Account { get; set; }

    public string Status { get; set; }

    public DateTime TimeStamp { get; set; }

}
