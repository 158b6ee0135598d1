/*
 * Lookup row pairing AppId with its AppName.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    public class AppTbl
    {
        public int AppId { get; set; }
        public string AppName { get; set; }
    }
}
