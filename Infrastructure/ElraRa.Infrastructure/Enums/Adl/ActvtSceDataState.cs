/*
 * Two data states, New (0) and Approved (1), by declaration order.
 */
namespace ElraRa.Infrastructure.Enums.Adl
{
    public enum ActvtSceDataState
    {
        New,
        Approved
    }
}
