/*
 * Extension point that receives a login's logging data through OnLogin.
 */
namespace ElraRa.Infrastructure.Interfaces.Credentials.Login
{
    public interface ILoginResultExt
    {
        void OnLogin(LoginApiLoggingDataDto loginLogData);
    }
}
