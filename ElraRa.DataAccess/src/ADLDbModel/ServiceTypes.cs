/*
 * Pairs a service type id with its title.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class ServiceTypes
    {
        public int Id { get; set; }
        public string Title { get; set; }
    }
}
