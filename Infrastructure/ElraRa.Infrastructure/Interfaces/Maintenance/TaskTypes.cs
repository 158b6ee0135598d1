/*
 * The kinds of maintenance task; StoredProcedure is the only member.
 */
namespace ElraRa.Infrastructure.Interfaces.Maintenance
{
    public enum TaskTypes
    {
        StoredProcedure
    }
}
