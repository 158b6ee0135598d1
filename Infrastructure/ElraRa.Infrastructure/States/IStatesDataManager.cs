namespace ElraRa.Infrastructure.States
{
    public interface IStatesDataManager
    {
        DateTime GetDbTime();
    }
}
