/*
 * Maps an EhcpEvent string to a bGetGroup string, keyed by an integer Id.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    public class ECHPGetGroups
    {
        public int Id { get; set; }
        public string EhcpEvent { get; set; }
        public string bGetGroup { get; set; }
    }
}
