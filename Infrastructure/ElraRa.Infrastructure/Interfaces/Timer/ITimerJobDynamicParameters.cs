/*
 * Parameters filled through Init that carry only an IsEnabled flag, with no interval or state.
 */
namespace ElraRa.Infrastructure.Interfaces.Timer
{
    public interface ITimerJobDynamicParameters : ITimerJobParametersInit
    {
        bool IsEnabled { get; }
    }
}
