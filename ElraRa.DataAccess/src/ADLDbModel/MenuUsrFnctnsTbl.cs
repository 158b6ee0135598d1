/*
 * Entity row linking a menu, a function, a user type and an app by nullable ids, with bSubMenu and
 * iState stored as nullable ints.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class MenuUsrFnctnsTbl
    {
        public int MenuFuncId { get; set; }
        public int? MenuId { get; set; }
        public int? FuncId { get; set; }
        public int? UsrTypeId { get; set; }
        public int? AppId { get; set; }
        public int? bSubMenu { get; set; }
        public int? iState { get; set; }
    }
}
