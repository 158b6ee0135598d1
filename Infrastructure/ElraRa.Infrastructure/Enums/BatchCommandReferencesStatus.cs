/*
 * Batch states; Done and Canceled are final, ReadyForFtp and FtpPickup still run.
 */
namespace ElraRa.Infrastructure.Enums
{
    public enum BatchCommandReferencesStatus
    {
        ReadyForFtp,
        FtpPickup,
        Done,
        Canceled
    }
}
