namespace ElraRa.Infrastructure.Interfaces.Timer
{
    public interface ITimerJobParameters : ITimerJobParametersInit
    {
        ITimerJobState JosState { get; }
    }
}
