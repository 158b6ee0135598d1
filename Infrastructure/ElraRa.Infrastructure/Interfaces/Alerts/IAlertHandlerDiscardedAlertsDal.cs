namespace ElraRa.Infrastructure.Interfaces.Alerts;

public interface IAlertHandlerDiscardedAlertsDal
{
}
