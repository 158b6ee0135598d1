/*
 * A user's link to a panel: ids, role, comfort video permission and PIN; PanelUserId is nullable.
 */
namespace ElraRa.Infrastructure.Entites
{
    public class UserData
    {
        public int PanelId { get; set; }
        public int UserId { get; set; }
        public int? PanelUserId { get; set; }
        public int UserRoleId { get; set; }
        public bool CanViewComfortVideo { get; set; }
        public string PinCode { get; set; }
    }
}
