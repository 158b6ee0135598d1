/*
 * One member, SystemSummary, which is the default value 0.
 */
namespace ElraRa.Infrastructure.States
{
    public enum StateSections
    {
        SystemSummary
    }
}
