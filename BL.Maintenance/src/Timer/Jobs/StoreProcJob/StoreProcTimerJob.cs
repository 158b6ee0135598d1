/*
 * Timer job that calls a stored procedure by name through the panels data manager. Parameters and
 * JobName come from the base class. ShouldRun reads the job's dynamic IsEnabled flag by JobName,
 * and ExecuteJob calls the procedure named in Parameters. Both methods catch every exception and
 * return false, so a failed lookup skips the run and a failed procedure call shows only as an
 * unsuccessful result.
 */
using BL.Maintenance.Timer.Jobs.Base;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Interfaces;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Timer;
using ElraRa.Infrastructure.Interfaces.Timer.StoreProcJob;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;

namespace BL.Maintenance.Timer.Jobs.StoreProcJob;

public class StoreProcTimerJob : TimerJobBase<ITimerJobStoreProcParameters>
{
    private const string JobIdentifier = "StoreProcTimerJob";
    private readonly IPanelsDataManagerAdl _panelsDataManager;
    private readonly ITimerJobDataAccess _timerJobDataAccess;
    private readonly Logger _logger = new(typeof(Analyzer.AnalyzerClusterAdlJob.AnalyzerClusterAdlTimerJob), ElraRaLogicalUnit.ServiceBroker);

    public StoreProcTimerJob(ITimerJobsHandler timerEngineHandler,
        IPanelsDataManagerAdl panelsDataManager,
        IServiceBrokerCache serviceBrokerCache,
        ITimerJobDataAccess timerJobDataAccess,
        IServerMessagePayloadFactory serverMessagePayloadFactory, IServerMessageBuilder serverMessageBuilder)
        : base(timerEngineHandler, serviceBrokerCache, serverMessagePayloadFactory, serverMessageBuilder)
    {
        _panelsDataManager = panelsDataManager;
        _timerJobDataAccess = timerJobDataAccess;
    }

    protected override bool ExecuteJob()
    {
        var response = false;
        try
        {
            _panelsDataManager.PanelProcessCallStoreProcedure(Parameters.StoreProcName);
            // Reached only when the procedure call returns without throwing.
            response = true;
        }
        catch (Exception ex)
        {
        }

        return response;
    }

    protected override string GetJobIdentifier()
    {
        return JobIdentifier;
    }

    protected override bool ShouldRun()
    {
        var result = false;
       
        try
        {
            // The job runs only when the dynamic parameter loads and its IsEnabled is true; if the
            // load throws, result stays false.
            result = _timerJobDataAccess.LoadDynamicParameter<ITimerJobDynamicParameters>(JobName).IsEnabled;
        }
        catch (Exception ex)
        {
        }

        return result;
    }
}
