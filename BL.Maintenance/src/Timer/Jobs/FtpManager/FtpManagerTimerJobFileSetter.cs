/*
 * Defines the file-setter variant of the FTP manager timer job. It passes all its dependencies
 * unchanged to the FtpManagerTimerJob base. It adds only two overridden values, its identifier
 * string and the Setter job type. Everything else it does comes from the base class.
 */
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Interfaces;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Timer;

namespace BL.Maintenance.Timer.Jobs.FtpManager
{
    public class FtpManagerTimerJobFileSetter : FtpManagerTimerJob
    {
        public FtpManagerTimerJobFileSetter(ITimerJobsHandler timerEngineHandler, IServiceBrokerCache serviceBrokerCache, IServerMessageBuilder serverMessageBuilder, IBatchFileManager batchFileManager, IServerMessagePayloadFactory serverMessagePayloadFactory) : base(timerEngineHandler, serviceBrokerCache, serverMessageBuilder, batchFileManager, serverMessagePayloadFactory)
        {
        }

        protected override string JobIdentifier => "FtpManagerFileSetterTimerJob";
        protected override FtpManagerJobTypesEnum JobType => FtpManagerJobTypesEnum.Setter;
    }
}
