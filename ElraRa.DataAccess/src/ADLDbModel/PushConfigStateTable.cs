/*
 * Lookup row mapping a push-config state id to its name.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class PushConfigStateTable
{
    public int StateID { get; set; }

    public string Name { get; set; }
}
