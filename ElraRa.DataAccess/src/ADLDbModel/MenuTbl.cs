/*
 * Entity row pairing an integer MenuId with its MenuName.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class MenuTbl
    {
        public int MenuId { get; set; }
        public string MenuName { get; set; }
    }
}
