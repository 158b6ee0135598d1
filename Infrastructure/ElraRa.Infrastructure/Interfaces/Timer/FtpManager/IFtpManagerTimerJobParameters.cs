/*
 * Parameters for the FTP manager job; it adds nothing to the common interval and state members.
 */
namespace ElraRa.Infrastructure.Interfaces.Timer.FtpManager
{
    public interface IFtpManagerTimerJobParameters : ITimerJobParameters
    {
    }
}
