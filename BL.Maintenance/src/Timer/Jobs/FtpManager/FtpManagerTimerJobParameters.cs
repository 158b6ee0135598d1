/*
 * Adds only an empty constructor, so FTP manager parameters are plain TimerJobParameters that are
 * also typed as IFtpManagerTimerJobParameters.
 */
using BL.Maintenance.Timer.Jobs.Base;
using ElraRa.Infrastructure.Interfaces.Timer.FtpManager;

namespace BL.Maintenance.Timer.Jobs.FtpManager
{
    public class FtpManagerTimerJobParameters : TimerJobParameters, IFtpManagerTimerJobParameters
    {
        public FtpManagerTimerJobParameters()
        {
        }
    }
}
