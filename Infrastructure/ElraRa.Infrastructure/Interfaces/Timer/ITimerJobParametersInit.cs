/*
 * Lets a parameters object fill itself from string key-value pairs through Init.
 */
namespace ElraRa.Infrastructure.Interfaces.Timer
{
    public interface ITimerJobParametersInit
    {
        void Init(Dictionary<string, string> parameters);
    }
}
