/*
 * File content states; IsFinished treats Done and Canceled as final, Ready not.
 */
namespace ElraRa.Infrastructure.Enums
{
    public enum BatchFileContentStatus
    {
        Ready,
        Done,
        Canceled
    }
}
